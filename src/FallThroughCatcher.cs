/*
 * A singleton that receives NGUI's fall-through events, meaning input that hit no other collider,
 * and re-raises each as a C# event. It also tracks press, drag and pinch state for polling. The
 * first OnDrag of a drag only marks dragging. Later ones become a plain drag while one touch is
 * down and a pinch once two or more are down, and the pinch ends when a release leaves fewer than
 * two touches.
 */
using System;
using UnityEngine;

public class FallThroughCatcher : SingletonMonoBehaviour<FallThroughCatcher> {

	/// <summary>
	/// Each event starts with an empty handler, so raising it with no subscribers needs no null
	/// check.
	/// </summary>
	public event Action<bool> onPress = (a) => {};
	public event Action onPressStart = () => {};
	public event Action onPressEnd = () => {};
	public event Action<bool> onSelect = (a) => {};
	public event Action onClick = () => {};
	public event Action onDoubleClick = () => {};
	public event Action onDragStart = () => {};
	public event Action onDragEnd = () => {};
	public event Action<Vector2> onDrag = (a) => {};
	public event Action<GameObject> onDragOver = (a) => {};
	public event Action<GameObject> onDragOut = (a) => {};
	public event Action<float> onPinch = (a) => {};
	public event Action onPinchStart = () => {};
	public event Action onPinchEnd = () => {};
	public event Action<bool> onHover = (a) => {};
	public event Action<float> onScroll = (a) => {};
	public event Action<KeyCode> onKey = (a) => {};
	public event Action<GameObject> onDrop = (a) => {};
	public event Action<string> onInput = (a) => {};
	public event Action<bool> onTooltip = (a) => {};
	public event Action onSubmit = () => {};

	bool _isPinching = false;
	bool _isDragging = false;
	bool _isPressing = false;
	float _initialDistanceOfPinch;

	public bool IsPinching {
		get {
			return this._isPinching;
		}
	}
	public bool IsDragging {
		get {
			return this._isDragging;
		}
	}
	public bool IsPressing {
		get {
			return this._isPressing;
		}
	}


    void Awake() {
        // A second instance destroys itself, so only the singleton is registered with UICamera as
        // the fall-through receiver.
        if(this != SingletonMonoBehaviour<FallThroughCatcher>.Instance) {
            Destroy(gameObject);
            return;
        }
        
        UICamera.fallThrough = gameObject;
    }

	void OnPress(bool pressed) {
		this._isPressing = pressed;
		this.onPress(pressed);
		if(pressed) {
			this.onPressStart();
		} else {
			this.onPressEnd();
			// A pinch ends only on a release that leaves fewer than two touches, so lifting one
			// finger of three keeps it going.
			if(this._isPinching && UICamera.touchCount < 2) {
				this._isPinching = false;
				this.onPinchEnd();
			}
		}
	}

	void OnSelect(bool selected) {
		this.onSelect(selected);
	}

	void OnClick() {
		this.onClick();
	}

	void OnDoubleClick() {
		this.onDoubleClick();
	}

	void OnDragStart() {
		this.onDragStart();
	}

	void OnDragEnd() {
		this._isDragging = false;
		this.onDragEnd();
	}
	void OnDragOver(GameObject draggedObject) {
		this.onDragOver(draggedObject);
	}
	void OnDragOut(GameObject draggedObject) {
		this.onDragOut(draggedObject);
	}

	void OnDrag(Vector2 delta) {
		// The first delta of each drag is swallowed, not forwarded. Because only OnDragEnd clears
		// the flag, this happens once per drag.
		if(!this._isDragging) {
			this._isDragging = true;
		} else {
			if(UICamera.touchCount >= 2) {
				//check two touch
				this.OnPinch();
			} else {
				this.onDrag(delta);
			}
		}
	}

    void OnPinch() {
		UICamera.MouseOrTouch touch0 = UICamera.GetTouch(0, false);
		UICamera.MouseOrTouch touch1 = UICamera.GetTouch(1, false);

		if(!this._isPinching) {
			this._isPinching = true;
			// The distance at pinch start is the reference for the whole pinch. For example, if it
			// starts at 200 px and is now 300 px, onPinch receives 1.5.
			this._initialDistanceOfPinch = Vector2.Distance(touch0.pos, touch1.pos);
			this.onPinchStart();
		}

		float currentDistance = Vector2.Distance(touch0.pos, touch1.pos);
		float ratio = currentDistance / this._initialDistanceOfPinch;
		this.onPinch(ratio);
    }

	void OnHover(bool isOver) {
		this.onHover(isOver);
	}

	void OnScroll(float delta) {
		this.onScroll(delta);
	}

	void OnKey(KeyCode key) {
		this.onKey(key);
	}

	void OnDrop(GameObject go) {
		this.onDrop(go);
	}

	void OnInput(string text) {
		this.onInput(text);
	}

	void OnSubmit() {
		this.onSubmit();
	}

	void OnTooltip(bool show) {
		this.onTooltip(show);
	}
}
