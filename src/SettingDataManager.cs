/*
 * Persists the mute flag and the last more-apps view time through the base manager's Save and
 * Load, and raises OnChangeMute after every mute save so listeners follow the stored value.
 */
using System;

public class SettingDataManager : DataManager<SettingDataManager>
{
    private const string IS_MUTE_KEY = "IS_MUTE_KEY";
    private const bool MUTE_DEFAULT = false;

    private const string LAST_VIEW_DATA_MOVE_APPS_KEY = "LAST_VIEW_DATA_MOVE_APPS_KEY";

    /// <summary>
    /// The empty default handler lets SaveIsMute raise the event without a null check.
    /// </summary>
    public event Action<bool> OnChangeMute = (a) => { };

    public bool LoadIsMute()
    {
        return this.Load(IS_MUTE_KEY, MUTE_DEFAULT);
    }

    public void SaveIsMute(bool isMute)
    {
        this.Save(IS_MUTE_KEY, isMute);
        this.OnChangeMute(isMute);
    }

    public void SaveLastViewDateMoreApps()
    {
        // 保存タイミングではまだ見てないので現在時刻を保存する
        DateTime dt = DateTime.Now;
        this.Save(LAST_VIEW_DATA_MOVE_APPS_KEY, dt.ToBinary().ToString());
    }

    public DateTime LoadLastViewDateMoreApps()
    {
        var data = this.Load(LAST_VIEW_DATA_MOVE_APPS_KEY, string.Empty);

        // 保存されて無い場合は固定の過去の時刻を返す
        if (string.IsNullOrEmpty(data))
        {
            return new DateTime(2000, 1, 1, 16, 32, 0, DateTimeKind.Local);
        }

        // The time is kept as the string form of ToBinary, so FromBinary rebuilds the same
        // DateTime, including its kind.
        return DateTime.FromBinary(Convert.ToInt64(data));
    }

}
