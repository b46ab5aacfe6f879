/*
 * Sets the result title sprite. Game over is the default. A clear swaps the title and background,
 * shows the flare, and hides the score label, its background and the "new" marker.
 */
using UnityEngine;

public class ResultSprite : MonoBehaviour {

	[SerializeField] private UISprite _back;
	[SerializeField] private UISprite _flare;
	[SerializeField] private UISprite _scoreBg;
	[SerializeField] private GameObject scoreLbl;
	[SerializeField] private GameObject scoreNew;

	void Start () {
		string spriteName = "ending_gameover_title";
		// On game over none of the serialized objects are touched, so they keep their state from
		// the scene.
		if(SingletonMonoBehaviour<CacheManager>.Instance.IsClear)
		{
			spriteName = "ending_levelclear_title";
			_back.spriteName = "ending_levelclear_back";
			_flare.gameObject.SetActive(true);
			scoreLbl.SetActive(false);
			_scoreBg.enabled = false;
			scoreNew.SetActive(false);
		}
		GetComponent<UISprite>().spriteName = spriteName;
	}
}
