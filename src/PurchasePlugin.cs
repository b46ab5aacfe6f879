/*
 * Purchase bridge whose GetItemInfo is empty and whose Purchase only logs the item name.
 */
using UnityEngine;

public class PurchasePlugin : NativePlugin
{
    public void Init()
    {
        Init(null, string.Empty);
    }

    public void GetItemInfo()
    {
    }

    public void Purchase(PurchaseInfo.PurchaseItem purchaseItem)
    {
        Debug.Log(purchaseItem.ToString());
    }
}
