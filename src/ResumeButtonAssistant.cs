/*
 * Button that resumes the game through GameManager when clicked. It adds the handler in Awake,
 * after the base setup.
 */
using UnityEngine;

public class ResumeButtonAssistant : UIButtonAssistant {

	[SerializeField]private GameObject _pausePanel;

	protected override void Awake()
	{
		base.Awake();
		EventDelegate.Add(GetComponent<UIButton>().onClick, delegate
		{
			SingletonMonoBehaviour<GameManager>.Instance.Resume();
		});
	}

}
