/*
 * Sets an orthographic camera size from a basis size and basis aspect rate, also in edit mode, so
 * the framing follows the current aspect rate.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraSizeAdjuster : UIAdjuster
{
	enum AspectRateType
	{
		iPhone4,
		iPhone5
	}

	private static readonly Dictionary<AspectRateType, float> ASPECT_RATE_DICT = new Dictionary<AspectRateType, float>()
	{
		{AspectRateType.iPhone4, 960f / 1440f},
		{AspectRateType.iPhone5, 960f / 1704f},
	};

	[SerializeField]
	private float _basisCameraSize = 6f;
	[SerializeField]
	private AspectRateType _basisAspectRateType = AspectRateType.iPhone5;

	protected override void AdjustUI()
	{
		base.AdjustUI();

		float basisAspectRate = ASPECT_RATE_DICT[_basisAspectRateType];

		// Example: basis 6 with iPhone5 rate 960/1704 ≈ 0.563 and a current rate of 0.75 gives 6 ×
		// 0.563 / 0.75 ≈ 4.5.
		GetComponent<Camera>().orthographicSize   = _basisCameraSize * basisAspectRate / this.CurrentAspectRate;
	}
}
