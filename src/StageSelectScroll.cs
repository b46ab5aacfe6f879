/*
 * In Awake, fits the stage-select scroll background to the screen width and sets the scroll limits
 * of the NGUIScrollView base.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージセレクトのスクロールクラス
/// </summary>
public class StageSelectScroll : NGUIScrollView
{
    /// <summary> スクロールの背景一覧 </summary>
    public List<UISprite> BackSpriteList;
    /// <summary> 一番上のスクロールの背景 </summary>
    public UISprite TopBackSprite;
    /// <summary> スクロールビューのパネル </summary>
    public UIPanel ScrollViewPanel;

    /// <summary> その分だけ上に移動 </summary>
    private const float IPAD_DISPLACE = 150f;

    private void Awake()
    {
        // rate scales the first background to the screen width, and displace is half of how far
        // the scaled height overshoots the screen. For example, a 640×1136 sprite on a 1080×2160
        // screen gives rate 1.6875, height 1917 and displace -121.5. On iPads displace is 0.
        float rate = (float)Screen.width / BackSpriteList[0].width;
        float needHeight = BackSpriteList[0].height * rate;
        var displace = needHeight - Screen.height;
        displace *= 0.5f;
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            displace = 0f;
        }

        var clipOffset = ScrollViewPanel.clipOffset;
        clipOffset.y += displace;
        ScrollViewPanel.clipOffset = clipOffset;
		// The clip offset, the view height and each background all shift by displace, which keeps
		// them aligned.
		ScrollViewPanel.SetRect(0f, 0f, ScrollViewPanel.GetViewSize().x, ScrollViewPanel.GetViewSize().y + displace);
		foreach (var sprite in BackSpriteList)
		{
			var position = sprite.gameObject.transform.localPosition;
			position.y += displace;
			sprite.gameObject.transform.localPosition = position;
		}
		_underBorder = 0f;
		_topBorder = -(BackSpriteList[0].height + displace / rate);

		// The upper scroll limit is the negative background height minus 2.5 × displace / rate,
		// pushed another 150 on iPad.
		_topBorder = -(BackSpriteList[0].height + 2.5f * displace / rate);

        if (SystemInfo.deviceModel.Contains("iPad"))
		{
            _topBorder -= IPAD_DISPLACE;
        }

        // 前回のステージでスクロールしたあとスクロールしていないステージを選んだ時、席選択の背景の位置が移動するバグを修正するため
		_rangeRect = new Rect(0f, 0f, Screen.width, Screen.height - TopBackSprite.localSize.y * 0.5f);
    }
}
