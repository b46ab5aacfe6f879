/*
 * Singleton front for purchases. Awake keeps the first instance, prepares PurchaseInfo, creates
 * and initializes a PurchasePlugin, then requests item info. Purchase stores one pair of callbacks
 * and starts the native purchase; the private string handlers log a result and invoke those
 * callbacks. A new Purchase replaces callbacks still pending from an earlier one.
 */
using UnityEngine;
using System;
using System.Linq;

public class PurchaseManager : SingletonMonoBehaviour<PurchaseManager>
{
    private PurchasePlugin _purchasePlugin;

    private Action<PurchaseInfo.ItemInfo> _onSuccess;
    private Action _onFailed;

    void Awake()
    {
		if (this != SingletonMonoBehaviour<PurchaseManager>.Instance)
		{
			Destroy(gameObject);
			return;
		}

		PurchaseInfo.Init();

        _purchasePlugin = gameObject.AddComponent<PurchasePlugin>();
        _purchasePlugin.Init();

        _purchasePlugin.GetItemInfo();
    }

    void SetItemInfo(string itemInfo)
    {
		Debug.Log("SetItemInfo : " + itemInfo);

        // Fields are separated by '#', so "a#b#c#d" yields the four fields SetItemInfo needs.
        PurchaseInfo.SetItemInfo(itemInfo.Split("#").ToArray());
    }

    void FailedToPurchase(string itemID)
    {
		Debug.Log("課金失敗");

        if (_onFailed != null)
        {
            _onFailed();
        }
    }

    void SuccessToPurchase(string itemID)
    {
		Debug.Log("課金成功");

        if (_onSuccess != null)
        {
            // The item id is parsed to an enum and looked up, so an item never passed to
            // SetItemInfo returns the blank fallback info.
            _onSuccess(PurchaseInfo.GetItemInfo(itemID.KeyToType<PurchaseInfo.PurchaseItem>()));
        }
    }

    public void Purchase(PurchaseInfo.PurchaseItem purchaseItem, Action<PurchaseInfo.ItemInfo> onSuccess = null, Action onFailed = null)
    {
        _onSuccess = onSuccess;
        _onFailed = onFailed;

        _purchasePlugin.Purchase(purchaseItem);
    }
}
