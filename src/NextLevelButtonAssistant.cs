/*
 * Next-level button on the result screen. It shows only after a clear on a stage other than 3, and
 * the retry button shows whenever it is hidden. A click advances the stage and picks the next
 * scene.
 */
using UnityEngine;

public class NextLevelButtonAssistant : UIButtonAssistant {

	[SerializeField]private GameObject _retryButton;

	protected override void Awake()
	{
		base.Awake();
		EventDelegate.Add(GetComponent<UIButton>().onClick, ToNextStage);
	}

	private void Start()
	{
		this.gameObject.SetActive(SingletonMonoBehaviour<CacheManager>.Instance.IsClear && SingletonMonoBehaviour<CacheManager>.Instance.StageNo != 3);
		_retryButton.SetActive(!this.gameObject.activeSelf);
	}

	private void ToNextStage()
	{
		SingletonMonoBehaviour<CacheManager>.Instance.StageNo ++;
		// The help screen is skipped for the next stage, because GameHelp checks this flag.
		SingletonMonoBehaviour<CacheManager>.Instance.NeetToShowHelp = false;
		// The check runs on the stage number after the increment, so stages 6, 11, 16 and so on go
		// through the "Load" scene first. Clearing 5 gives 6, and (6 − 1) % 5 is 0. The != 1 test
		// excludes stage 1, which would also pass the modulo test.
		if(SingletonMonoBehaviour<CacheManager>.Instance.StageNo != 1 && (SingletonMonoBehaviour<CacheManager>.Instance.StageNo - 1) % 5 == 0)
		{
			SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("Load");
		}
		else
		{
			SingletonMonoBehaviour<SceneManager>.Instance.MoveSceneFade("Game");
		}
	}
	
}
