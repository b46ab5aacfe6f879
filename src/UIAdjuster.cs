/*
 * Recomputes the screen aspect ratio and the iPad flag on Awake and on every inspector change, in
 * edit mode too. Subclasses that override AdjustUI have these fields filled only if they call the
 * base method.
 */
using UnityEngine;

/// <summary>
/// UIゲインオブジェクト生成時や、Inspector変更時に、デバイスに合わせた微調整をするやつです
/// このクラスは継承して使いたいと思っているので、MonoBehaviourにしました
/// </summary>
[ExecuteInEditMode()]
public class UIAdjuster : MonoBehaviour
{
	/// <summary>
	/// When true, this forces iPad handling regardless of the device.
	/// </summary>
	protected bool _needToSetIpad;
	// Inspector覗かないと何やるクラスかはわからないので、prefab配布してる場合は注意が必要かと
	protected bool _isIpad;

	// 解像度のアスペクト比(横16:9なら1.777など)
	private float _currentAspectRate;

	public float CurrentAspectRate
	{
		get { return _currentAspectRate; }
	}

	protected virtual void Awake()
	{
		AdjustUI();
	}

	protected virtual void OnValidate()
	{
		AdjustUI();
	}

	protected virtual void AdjustUI()
	{
		_currentAspectRate = (float)Screen.width / Screen.height;
		_isIpad = _needToSetIpad || SystemInfo.deviceModel.Contains("iPad");
		// ScreenとDeviceModelではiPad判定できないので、device固有の解像度でも判定
		if (Mathf.Abs(_currentAspectRate - 3f / 4f) < 0.001f)
		{
			_isIpad = true;
		}
	}
}
