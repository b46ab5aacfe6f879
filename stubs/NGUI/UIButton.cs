// Stand-in for the NGUI add-on's UIButton: takes the host's OnPress/OnClick messages, tints its
// tween target's widget with the colour of its state over `duration`, and runs onClick.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    enum State { Normal, Pressed, Disabled }

    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = new Color(0.7f, 0.7f, 0.7f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);
    public float duration = 0.2f;

    [SerializeField] GameObject _tweenTarget;
    [SerializeField] string _normalSprite;
    bool _isEnabled = true;
    State _state = State.Normal;
    Color _fadeFrom;
    float _fade = 1f;

    // The object whose widget shows the state colour: this one unless set.
    public GameObject tweenTarget
    {
        get => _tweenTarget != null ? _tweenTarget : gameObject;
        set => _tweenTarget = value;
    }

    public bool isEnabled
    {
        get => enabled && _isEnabled;
        set
        {
            if (_isEnabled == value) return;
            _isEnabled = value;
            SetState(value ? State.Normal : State.Disabled);
        }
    }

    // The sprite shown in the normal state.
    public string normalSprite
    {
        get
        {
            if (_normalSprite != null) return _normalSprite;
            var sprite = tweenTarget.GetComponent<UISprite>();
            return sprite != null ? sprite.spriteName : null;
        }
        set
        {
            _normalSprite = value;
            var sprite = tweenTarget.GetComponent<UISprite>();
            if (sprite != null && _state == State.Normal) sprite.spriteName = value;
        }
    }

    /// <summary>
    /// There is no hover state, so the hover colour is never shown; NGUI's button tints to it while
    /// the pointer is over the button.
    /// </summary>
    Color StateColor => _state == State.Pressed ? pressed : _state == State.Disabled ? disabledColor : defaultColor;

    void SetState(State state)
    {
        if (_state == state) return;
        _state = state;
        var widget = tweenTarget.GetComponent<UIWidget>();
        if (widget == null) return;
        _fadeFrom = widget.color;
        _fade = 0f;
    }

    void Update()
    {
        if (_fade >= 1f) return;
        _fade = duration > 0f ? Mathf.Clamp01(_fade + RealTime.deltaTime / duration) : 1f;
        var widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(_fadeFrom, StateColor, _fade);
    }

    void OnPress(bool isPressed)
    {
        if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal);
    }

    void OnClick()
    {
        if (!isEnabled) return;
        var before = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = before; }
    }
}
