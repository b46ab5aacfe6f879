/*
 * Singleton that persists across scene loads and tweets the share text Config returns for a
 * ShareLocation through its SharePlugin.
 */
using UnityEngine;

public class ShareManager : SingletonMonoBehaviour<ShareManager>
{
    private SharePlugin _sharePlugin;

    void Awake()
    {
		if (this != SingletonMonoBehaviour<ShareManager>.Instance)
		{
			Destroy(this);
			return;
		}

        // Only the first instance reaches this line and survives scene loads.
        DontDestroyOnLoad(gameObject);

        _sharePlugin = gameObject.AddComponent<SharePlugin>();
        _sharePlugin.Init();
    }

	public void Tweet(ShareLocation location)
	{
		_sharePlugin.Tweet(Config.GetShareTextFormat(location));
	}
}
