/*
 * Plays looping background music on a single AudioSource. It switches tracks either at once or by
 * fading the current track out in Update and then starting the queued one. The last requested name
 * is kept so that unmuting can resume it.
 */
using UnityEngine;


public class BGMManager : AudioManager<BGMManager> {
	
	/* BGMの状態 */
	bool _isFadeOut = false;

	public const float BGM_FADE_SPEED_RATE_IMMEDIATELY = 10f;
	public const float BGM_FADE_SPEED_RATE_HIGH = 0.9f;
	public const float BGM_FADE_SPEED_RATE_LOW = 0.3f;

	private string _lastBGMName = string.Empty;
	private float _bgmFadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH;

	protected override void Awake(){
		_audioDirectoryPath = "Audio/BGM";
		_audioSourceNum = 1;
		_volumeDefault = 0.5f;
		_isLoop = true;
		base.Awake();
	}
	
	void Update () {
		if( ! _isFadeOut){
			return;
		}
		
		//音量フェードアウト
		_audioSourceList[0].volume -= Time.deltaTime * _bgmFadeSpeedRate;

		if (_audioSourceList[0].volume > 0)
		{
			return;
		}

		StopBGM();

		//次に流すことになっている曲があるなら、曲を流す
		if (!string.IsNullOrEmpty( _nextAudioName ))
		{
			// 再帰を行っているため、フェードアウトのスピードがすぐに上がってしまう
			PlayBGM( _nextAudioName, BGM_FADE_SPEED_RATE_HIGH );
		}
	}

	/// <summary>
	/// Affects only the current source, whose loop flag Awake set from _isLoop.
	/// </summary>
	public void ChangeLoop( bool isLoop ) {
		_audioSourceList[0].loop = isLoop;
	}

	/**
	 * BGMを再生
	 * @param fadeSpeedRate	今流れているBGMが変更したい場合にフェードアウトするスピード
	 */
	public void PlayBGM( string bgmName, float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH ) {
		if( string.IsNullOrEmpty(bgmName)){
			Debug.Log("BGM名空です。");
			return;
		}
		
		//存在しないBGMがセットされた場合
		if( ! _audioClipDic.ContainsKey( bgmName )){
			Debug.Log(bgmName + "という名前のBGMがありません");
			return;
		}

		// Recorded before the mute check so that SetIsMute(false) can replay a track requested
		// while muted.
		_lastBGMName = bgmName;

		//ミュート中なら何もしない
		if(_isMute){
			return;
		}
		
		//意味のない呼び出し
		if(_audioSourceList[0].isPlaying && _audioSourceList[0].clip.name == bgmName ){
			return;
		}

		//今流れていない、またはフェードスピードが早い
		//＝　すぐにBGMを切り替える
		if (!_audioSourceList [0].isPlaying || fadeSpeedRate == BGM_FADE_SPEED_RATE_IMMEDIATELY) 
		{
			_isFadeOut = false;
			_audioSourceList [0].volume = _volumeDefault;
			_nextAudioName = string.Empty;
			_audioSourceList [0].clip = _audioClipDic [bgmName];
			_audioSourceList [0].Play ();
		} 
		else 
		{
			//他のBGMが流れていたら、そっちをフェードアウトしてから流す
			_nextAudioName = bgmName;
			FadeOutBGM(fadeSpeedRate);
		}
		
	}
	
	//BGMを止める
	public void StopBGM() {
		_audioSourceList[0].Stop();
		_audioSourceList[0].volume = _volumeDefault;
		_isFadeOut = false;
	}
	
	//BGMフェードアウト
	public void FadeOutBGM( float fadeSpeedRate = BGM_FADE_SPEED_RATE_LOW ) {
		_bgmFadeSpeedRate = fadeSpeedRate;
		_isFadeOut = true;
	}

	protected override void SetIsMute( bool isMute ) {
		base.SetIsMute ( isMute );
		// Unmuting with no earlier request passes an empty name, which PlayBGM logs and ignores.
		if ( isMute ) StopBGM ();
		else PlayBGM ( _lastBGMName );
	}

	protected override bool IsBGM(){
		return true;
	}
}
