/*
 * Persistent singleton that changes scenes behind a fade. MoveSceneFade starts the fade-out and
 * records the target. FadeOutEnd, expected once the fade finishes, loads that scene, frees unused
 * assets and fades back in.
 */
using UnityEngine;

public class SceneManager : SingletonMonoBehaviour<SceneManager> {

	/* 状態 */
	public event System.Action OnFadeOut = () => {};
	public event System.Action OnFadeIN = () => {};

	private bool _isFading = false;
	public bool IsFading { get { return _isFading; } }

	string _afterSceneName;

	// 直前の画面オブジェクトの名前
	private string _beforeSceneName;
	public string BeforeSceneName { get { return _beforeSceneName; } }

	private int _titleCount = 0;
	public int TitleCount { get { return _titleCount; } }


	void Awake(){
		if( this != SceneManager.Instance ){
			Destroy(this);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
	
	//フェード付きシーン移動
	public void MoveSceneFade(string setSceneName) {
		// Requests made during a fade are ignored until FadeOutEnd clears the flag.
		if ( _isFading )return;
		
		_isFading = true;
		_afterSceneName = setSceneName;
		_beforeSceneName = Application.loadedLevelName;

		if ( _beforeSceneName == "Title" )
		{
			// Counts departures from the Title scene.
			_titleCount++;
		}

		GetComponent<FadeTransition>().FadeOut();
		OnFadeOut ();
	}

	//フェード完了で呼ばれる
	public void FadeOutEnd() {

		if ( ! _isFading )return;

		Application.LoadLevel( _afterSceneName );
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		_isFading = false;

		GetComponent<FadeTransition>().FadeIn();
		OnFadeIN ();
	}
}
