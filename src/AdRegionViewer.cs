/*
 * Editor preview of ad areas. In play mode Awake destroys the whole object, so nothing of it
 * remains in a running game. AdjustUI scales each placeholder to half size when the base's _isIpad
 * is set, otherwise full size, and activates only the placeholders that match the serialized
 * banner and rectangle types. Unassigned placeholders are skipped.
 */
using UnityEngine;

public class AdRegionViewer : UIAdjuster
{
	enum BannerType
	{
		None,
		Top,
        BigTop,
		Bottom,
		TopAndBottom,
	}

	enum RectangleType
	{
		None,
		Result,
	}

    [SerializeField]
	private BannerType _bannerType;
    [SerializeField]
	private GameObject _topBanner;
    [SerializeField]
    private GameObject _topBigBanner;
    [SerializeField]
	private GameObject _bottomBanner;

    [SerializeField]
	private GameObject _resultRectangle;
    [SerializeField]
	private RectangleType _rectangleType;

    protected override void Awake() // 開発用に作ったので、ビルドしたコードのことは考慮しない
	{
        // Outside play mode Awake does nothing, so the object and its placeholders stay in the
        // scene.
        if (Application.isPlaying)
        {
            Destroy(this.gameObject);
            return;
        }
	}

	protected override void AdjustUI() // Awakeと実行順が異なるので、Awakeではだめなんだと思う
	{
		base.AdjustUI();

		float scaleRate = _isIpad ? 0.5f : 1f;

		if (_topBanner)
		{
			_topBanner.transform.setLocalScale(scaleRate, scaleRate, scaleRate);
			// TopAndBottom activates both top and bottom placeholders; BigTop activates only the
			// big top one, and None hides all three banners.
			_topBanner.SetActive(_bannerType == BannerType.Top || _bannerType == BannerType.TopAndBottom);
		}

        if (_topBigBanner)
        {
            _topBigBanner.transform.setLocalScale(scaleRate, scaleRate, scaleRate);
            _topBigBanner.SetActive(_bannerType == BannerType.BigTop);
        }

		if (_bottomBanner)
		{
			_bottomBanner.transform.setLocalScale(scaleRate, scaleRate, scaleRate);
			_bottomBanner.SetActive(_bannerType == BannerType.Bottom || _bannerType == BannerType.TopAndBottom);
		}

		if (_resultRectangle)
		{
			_resultRectangle.transform.setLocalScale(scaleRate, scaleRate, scaleRate);
			_resultRectangle.SetActive(_rectangleType == RectangleType.Result);
		}
	}
}
