/*
 * Keeps one title manager and starts the title music 0.02 s after Start by means of a delayed
 * coroutine.
 */
using UnityEngine;

public class TitleManager : SingletonMonoBehaviour<TitleManager>
{
    void Awake()
    {
        if (this != SingletonMonoBehaviour<TitleManager>.Instance)
        {
            Destroy(this);
            return;
        }
    }
	
    void Start()
    {
        StartCoroutine(this.DelayMethod(0.02f, () =>
        {
            SingletonMonoBehaviour<BGMManager>.Instance.PlayBGM("BGM_Title", BGMManager.BGM_FADE_SPEED_RATE_IMMEDIATELY);
        }));
    }
}
