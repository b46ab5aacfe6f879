/*
 * Button that fades to the "StageSelect" scene, resetting the time scale first.
 */
using UnityEngine;

public class ToStageSelectButtonAssistant : UIButtonAssistant {

	protected override void Awake()
	{
		base.Awake();
		EventDelegate.Add(GetComponent<UIButton>().onClick, delegate
		{
			// Time scale is set back to 1 so the next scene runs at normal speed, even if the game
			// was paused.
			Time.timeScale = 1;
			SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("StageSelect");
		});
	}

}
