/*
 * Singleton that destroys the GameObject of any duplicate instance.
 */
using UnityEngine;

public class CommonUIManager : SingletonMonoBehaviour<CommonUIManager> {
	void Awake() {
		if (this != Instance){
			Destroy(gameObject);
			return;
		}
	}

	void Start() {
	}

	void Update() {
	}
}
