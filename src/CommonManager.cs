/*
 * Persistent singleton that resets the time scale to 1 and caps the frame rate at 60.
 */
using UnityEngine;

public class CommonManager : SingletonMonoBehaviour<CommonManager>
{
	void Awake(){

		// A newly awakened copy is removed whole when another object shares its tag.
		if(GameObject.FindGameObjectsWithTag(this.gameObject.tag).Length > 1){
			
			//重複して生成された場合
			DestroyImmediate(this.gameObject);
			return;
		}
		
		if( this != SingletonMonoBehaviour<CommonManager>.Instance ){
			DestroyImmediate(this);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);

		// 時間を戻しておく
		Time.timeScale = 1f;
		Application.targetFrameRate = 60;
	}
}
