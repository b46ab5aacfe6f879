/*
 * After the base setup, each click asks AdManager to show the wall ad.
 */
using UnityEngine;

/// <summary>
/// タイトルシーンの広告ボタン
/// </summary>
public class TitleAdButtonAssistant : UIButtonAssistant
{
    /// <summary> WallTypeを入れる </summary>
    [SerializeField]
    private WallAdButtonType _type;

	/// <summary>
	/// Start前に初期化する
	/// </summary>
	protected override void Awake ()
	{
	    base.Awake();
	    EventDelegate.Add(GetComponent<UIButton>().onClick, (() => { 
            AdManager.Instance.ShowWallAd();
	    }));
	}
}
