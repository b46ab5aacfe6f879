/*
 * Shows the help panel with the top UI hidden. The game starts when the panel is released, or at
 * once when help is not needed. Starting the game restores the top UI, plays the opening and hides
 * the panel.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {

	[SerializeField] private GameObject _topUI;
	
	public void Init()
	{
		this.GetComponent<UIPanel>().alpha = 1.0f;
		this.gameObject.SetActive(true);
		_topUI.SetActive(false);

		if(!SingletonMonoBehaviour<CacheManager>.Instance.NeetToShowHelp)
		{
			this.GameStart();
		}
	}

	private void OnPress(bool isPressed)
	{
		// Acting on release rather than press-down keeps the same touch from reaching the game
		// when it starts.
		if(isPressed)
			return;
		this.GameStart();
	}

	private void GameStart()
	{
		_topUI.SetActive(true);
		SingletonMonoBehaviour<GameManager>.Instance.PlayOpening();
		this.gameObject.SetActive(false);
	}

}
