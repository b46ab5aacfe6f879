/*
 * Shows a badge on a button once at least INTERVAL_MOREAPPS_LASTVIEW days have passed since the
 * stored last-view date; clicking hides it and saves a new date.
 */
using UnityEngine;
using System;

//ボタンのトランジション以外のUI表示にかかわるものはここに集約
public class CommonButtonAssistan : UIButtonAssistant
{
    const int INTERVAL_MOREAPPS_LASTVIEW = 10;

    [SerializeField]
    GameObject _newBadge;

    //View見た時の最新日付を保存する

    void Start()
    {
        DateTime now = DateTime.Now;
        DateTime lastViewDate = SettingDataManager.Instance.LoadLastViewDateMoreApps();

        TimeSpan span = now.Subtract(lastViewDate);

		// Days counts whole days only, so 9 days 23 hours still leaves the badge hidden.
		_newBadge.SetActive(span.Days >= INTERVAL_MOREAPPS_LASTVIEW);

        EventDelegate.Add(this.GetComponent<UIButton>().onClick, () =>
        {
            _newBadge.SetActive(false);
            SettingDataManager.Instance.SaveLastViewDateMoreApps();
        });
    }
}
