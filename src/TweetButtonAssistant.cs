/*
 * Button that shares on click, mapping the Result location to Clear or Miss from CacheManager's
 * clear flag.
 */
using UnityEngine;

public class TweetButtonAssistant : UIButtonAssistant
{
	[SerializeField]
	private ShareLocation _location;

	protected override void Awake()
	{
		// Calling base first adds PlaySE to onClick ahead of Tweet.
		base.Awake();

		EventDelegate.Add(this.GetComponent<UIButton>().onClick, Tweet);
	}

	private void Tweet()
	{
		ShareLocation location = _location;

		if (location == ShareLocation.Result) // リザルト画面ならクリア・ゲームオーバーで保存した文章を変更する
		{
			location = (CacheManager.Instance.IsClear ? ShareLocation.Clear : ShareLocation.Miss);
		}

		ShareManager.Instance.Tweet(location);
	}
}
