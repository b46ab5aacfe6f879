/*
 * Button that fades to the "Game" scene when clicked. It adds its click handler in Awake, after
 * the base setup.
 */
using UnityEngine;

public class LoadEndButtonAssistant : UIButtonAssistant {

	protected override void Awake()
	{
		base.Awake();
		EventDelegate.Add(GetComponent<UIButton>().onClick, delegate
		{
			SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("Game");
		});
	}
}
