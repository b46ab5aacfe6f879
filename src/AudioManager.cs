/*
 * Shared base for the audio singletons: a subclass sets the source count, default volume, loop
 * flag and resource folder, then calls base Awake. Awake builds that many AudioSources and indexes
 * every clip in the folder by name. Mute state is read in Start and then kept in step through the
 * settings change event.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour{

	/* オーディオ関係 */
	protected List<AudioSource> _audioSourceList = new List<AudioSource>();
	protected Dictionary<string,AudioClip> _audioClipDic = new Dictionary<string, AudioClip>();

	protected string _nextAudioName;

	protected bool _isMute;

	protected int _audioSourceNum;
	protected float _volumeDefault;
	protected bool _isLoop;
	protected string _audioDirectoryPath;
	protected float _pitch = 1.0f;

	protected virtual void Awake() {
		// A duplicate instance removes only this component, leaving its GameObject alive.
		if(this != Instance){
			Destroy(this);
			return;
		}
		DontDestroyOnLoad(gameObject);
		if(!gameObject.GetComponent<AudioListener>()){
			gameObject.AddComponent<AudioListener>();
		}

		for(int i=0; i<_audioSourceNum; i++){
			AudioSource newSource = gameObject.AddComponent<AudioSource>();
			newSource.playOnAwake = false;
			newSource.volume = _volumeDefault;
			newSource.loop = _isLoop;

			_audioSourceList.Add(newSource);
		}
		
		object[] audioClips = Resources.LoadAll(_audioDirectoryPath);
		foreach(AudioClip i in audioClips){
			// Clips with the same name overwrite earlier ones, so the last one loaded wins.
			_audioClipDic[ i.name ] = i;
		}
	}

	//ミュート設定
	protected virtual void Start() {
		_isMute = SettingDataManager.Instance.LoadIsMute ();
		SettingDataManager.Instance.OnChangeMute += SetIsMute;
	}

	protected virtual void SetIsMute( bool isMute ) {
		_isMute = isMute;
	}
	
	// Throughで使いたい
	public virtual void ChangePitch( float pitch ) {
		
		if ( _pitch == pitch ) return;
		
		_pitch = pitch;
		
		foreach ( AudioSource source in _audioSourceList )
		{
			source.pitch = pitch;
		}
	}

	protected virtual bool IsBGM(){
		return true;
	}

}
