/*
 * Pause button that asks GameManager to pause. It is usable only while the game state is Playing.
 */
using UnityEngine;

public class PauseButtonAssistant : UIButtonAssistant{

	protected override void Awake()
	{
		base.Awake();
		EventDelegate.Add(GetComponent<UIButton>().onClick, Pause);
	}

	private void Pause()
	{
		SingletonMonoBehaviour<GameManager>.Instance.Pause();	
	}

	protected override void Update()
	{
		base.Update();
		// This runs after base.Update, so it can only switch off a button the base left enabled
		// and never enables one.
		this._isEnabled = this._isEnabled && (SingletonMonoBehaviour<GameManager>.Instance.State == GameState.Playing); 
	}

}
