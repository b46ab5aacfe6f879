/*
 * Plays one-shot sound effects from a pool of thirty AudioSources, either at once or after a
 * delay, each on the first source not already playing.
 */
using UnityEngine;


public class SEManager : AudioManager<SEManager> {
	
	protected override void Awake(){
		_audioDirectoryPath = "Audio/SE";
		_audioSourceNum = 30;
		_volumeDefault = 1.0f;
		_isLoop = false;
		base.Awake();
	}

	/**
	 * SEを再生
	 */
	public void PlaySE( string seName, float delay=0f, float pitch=1f, float volume=1f ) {
		if( string.IsNullOrEmpty(seName)){
			Debug.Log("SE名空です。");
			return;
		}

		//存在しないSEがセットされた場合
		if( ! _audioClipDic.ContainsKey( seName )){
			Debug.Log(seName + "という名前のSEがありません");
			return;
		}

		//すぐに再生するか、ディレイ後に再生する
		if ( delay == 0 ) 
		{
			PlayDelaySE ( seName, pitch, volume );
		}
		else 
		{
			// Mute is checked when the delayed call runs, not when it is scheduled.
			StartCoroutine( this.DelayMethod( delay, PlayDelaySE, seName, pitch, volume ) );
		}
	}

	/**
	 * ディレイ後に再生するのも
	 */
	private void PlayDelaySE( string seName, float pitch, float volume ) {
		//ミュート中なら何もしない
		if(_isMute){
			return;
		}

		//今何も再生していない AudioSourceで再生
		foreach ( AudioSource seSource in _audioSourceList )
		{
			if ( seSource.isPlaying )
			{
				continue;
			}
			
			Play ( seSource, pitch, volume, seName );
			// If all thirty sources are busy, the effect is dropped.
			return;
		}
	}

	/**
	 * ピッチも指定してSEを再生
	 */
	private void Play( AudioSource seSource, float pitch, float volume, string seName ) {
		
		// Pitch is set per source and overrides any value ChangePitch applied.
		seSource.pitch = pitch;
		seSource.clip = _audioClipDic[seName];
		seSource.volume = volume;
		seSource.Play();
	}

	/* 再生中のSEを停止 */
	public void StopSE( string seName ) {
		
		foreach( AudioSource seSource in _audioSourceList ){
			// Sources that never played have no clip and are skipped.
			if(!seSource.clip){
				continue;
			} 
			
			if(seSource.clip.name == seName){
				Debug.Log("stop");				
				seSource.Stop();
			}
		}	
	}


	protected override bool IsBGM(){
		return false;
	}
}
