/*
 * Button that fades to the "Title" scene. The Location chosen in the inspector decides whether the
 * pause ad is turned off first.
 */
using UnityEngine;

public class ToTitleButtonAssistant : UIButtonAssistant {

	[SerializeField]private Location _location;

	public enum Location
	{
		Game,
		Result,
		StageSelect
	}

	protected override void Awake()
	{
		base.Awake();
		EventDelegate.Add(GetComponent<UIButton>().onClick, delegate
		{
			Time.timeScale = 1;
			if(_location == Location.Game)
			{
				// Only a button placed in the Game location tells AdManager to turn the pause ad
				// off.
				SingletonMonoBehaviour<AdManager>.Instance.UpdatePauseAd(false);
			}
			SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("Title");
		});
	}

}
