/*
 * Extends an NGUI UIButton. Awake applies fixed transition colors, transition time and a click
 * sound, and records the starting colors of every UILabel and UISprite under the button. Each
 * frame Update disables the button while SceneManager is fading; LateUpdate uses the normal color
 * as the disabled color during fades so the button does not darken, applies isEnabled, and tints
 * all recorded children by the button's current sprite color.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIButtonAssistant : MonoBehaviour
{
	//UIButtonの拡張.
	//1.色変化設定
	//2.色変化時間設定
	//3.SE設定

	protected bool _isEnabled = true;

	protected Color _normalColor = new Color(1f, 1f, 1f);
    protected Color _hoverColor = new Color(1f, 1f, 1f);
	protected Color _pressedColor = new Color(0.6f, 0.6f, 0.6f);
	protected Color _disabledColor = new Color(0.4f, 0.4f, 0.4f);

	/// <summary>
	/// Name passed to SEManager.PlaySE on each enabled click.
	/// </summary>
	protected string _seName = "SE_Button";
	protected float _transitionTime = 0.05f;

	private struct ChildLabel
	{
		public UILabel Label;
		public Color InitialLabelColor;
		public Color InitialLabelEffectColor;
	}

	private struct ChildSprite
	{
		public UISprite Sprite;
		public Color InitialSpriteColor;
	}

	private List<ChildLabel> _childLabelList = new List<ChildLabel>();
	private List<ChildSprite> _childSpriteList =  new List<ChildSprite>();


	protected virtual void Awake()
	{
		// SEとか、ボタンのEnableが影響するところもここに
		
		GetComponent<UIButton>().defaultColor	= _normalColor;
        GetComponent<UIButton>().hover			= _hoverColor;
		GetComponent<UIButton>().pressed		= _pressedColor;
		GetComponent<UIButton>().disabledColor	= _disabledColor;
		GetComponent<UIButton>().duration		= _transitionTime;

        EventDelegate.Add(this.GetComponent<UIButton>().onClick, PlaySE);

		// GetComponentsInChildren includes this GameObject itself, so a label or sprite on the
		// button is recorded and tinted too.
		UILabel[] childLabels = GetComponentsInChildren<UILabel>();

		foreach (UILabel label in childLabels)
		{
			ChildLabel childLabel = new ChildLabel();
			childLabel.Label = label;
			childLabel.InitialLabelColor	= label.color;
			childLabel.InitialLabelEffectColor	= label.effectColor;
			_childLabelList.Add(childLabel);
		}

		UISprite[] childSprites = GetComponentsInChildren<UISprite>();

		foreach (UISprite sprite in childSprites)
		{
			ChildSprite childSprite = new ChildSprite();
			childSprite.Sprite = sprite;
			childSprite.InitialSpriteColor = sprite.color;
			_childSpriteList.Add(childSprite);
		}
	}

    protected virtual void Update()
    {
		_isEnabled = !SingletonMonoBehaviour<SceneManager>.Instance.IsFading;// シーン遷移中はボタンを非Enableにしたが、これだと色が変わってしまう
	}

	protected virtual void LateUpdate()
	{		
		Color disabledColor = _disabledColor;

		if (SingletonMonoBehaviour<SceneManager>.Instance.IsFading)
		{
			disabledColor = _normalColor;
		}

		GetComponent<UIButton>().disabledColor = disabledColor;
		GetComponent<UIButton>().isEnabled = _isEnabled;

		UpdateColor();
	}

	protected void UpdateColor()
	{
		// tweenTarget must carry a UISprite, otherwise this line throws; example: a white label
		// under a pressed 0.6 gray button becomes 0.6 gray.
		Color buttonColor = GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().color;

		foreach (ChildLabel childLabel in _childLabelList)
		{
			childLabel.Label.color = childLabel.InitialLabelColor * buttonColor;
			childLabel.Label.effectColor = childLabel.InitialLabelEffectColor * buttonColor;
		}

		foreach (ChildSprite childSprite in _childSpriteList)
		{
			childSprite.Sprite.color = childSprite.InitialSpriteColor * buttonColor;
		}
	}

    private void PlaySE()
    {
        // Uses the flag set in the last Update, so clicks during a fade play no sound.
        if (_isEnabled)
        {
			SingletonMonoBehaviour<SEManager>.Instance.PlaySE(_seName);
        }
    }
}
