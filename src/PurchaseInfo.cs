/*
 * Static catalog of purchasable items built from native-supplied strings. Init must run first,
 * because SetItemInfo and GetItemInfo use the dictionary it creates. SetItemInfo turns a
 * four-field array into an ItemInfo keyed by the parsed item, and ItemInfo's constructor fills
 * Value from VALUE_DICT. GetItemInfo returns the stored entry or a blank chibicrashers_item1
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PurchaseInfo
{
    /// <summary>
    /// リネーム前のアイテムは
    /// chibicrashers_item1
    /// chibicrashers_item2
    /// リネーム後
    /// chibicrashers_item_nohp_1day
    /// chibicrashers_item_revivalcoin_5set p
    /// </summary>
    public enum PurchaseItem
    {
        // リネーム前
        chibicrashers_item1,
		chibicrashers_item2
    }

    public struct ItemInfo
    {
        public string PriceText;
        public string Title;
        public string Description;
		public int Value;	// ライフ購入だとライフ数、コイン購入だとコイン数

        public ItemInfo(PurchaseItem purchaseItem, string priceText, string title, string description)
        {
            PriceText = priceText;
            Title = title;
            Description = description;
			Value = 0;

			// Items absent from VALUE_DICT keep Value 0; chibicrashers_item1, for example, gets
			// 50.
			if (VALUE_DICT.ContainsKey(purchaseItem))
			{
				Value = VALUE_DICT[purchaseItem];
			}
		}
    }

	/// <summary>
	/// リネーム前のアイテムは
	/// 0 : chibicrashers_item1
	/// 1 : chibicrashers_item2
	/// リネーム後
	/// 2 : chibicrashers_item_nohp_1day
	/// </summary>
	private static readonly Dictionary<PurchaseItem, int> VALUE_DICT = new Dictionary<PurchaseItem, int>()
	{
        { PurchaseItem.chibicrashers_item1, 50 },  // chibicrashers_item_revivalcoin_5set
        { PurchaseItem.chibicrashers_item2, 100 }, // chibicrashers_item_nohp_1day
	};


	/// <summary>
	/// Null until Init runs.
	/// </summary>
	private static Dictionary<PurchaseItem, ItemInfo> _itemInfoDict;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
		_itemInfoDict = new Dictionary<PurchaseItem, ItemInfo>();
	}

	/// <summary>
	/// アイテム情報の設定
	/// </summary>
	public static void SetItemInfo(string[] itemInfoArray)
	{
		// Arrays shorter than four are logged and ignored; fields after the fourth are ignored.
		if (itemInfoArray.Length < 4)
		{
			Debug.Log("Itemの情報が足りません");
			return;
		}

		string itemType = itemInfoArray[0];
		string priceText = itemInfoArray[1];
		string title = itemInfoArray[2];
		string description = itemInfoArray[3];

		PurchaseItem purchaseItem = itemType.KeyToType<PurchaseItem>();
		ItemInfo info = new ItemInfo(purchaseItem, priceText, title, description);
		// The indexer overwrites any earlier entry for the same item, so the latest data wins.
		_itemInfoDict[purchaseItem] = info;
	}

    public static ItemInfo GetItemInfo(PurchaseItem purchaseItem)
    {
		if (_itemInfoDict.ContainsKey(purchaseItem))
		{
			return _itemInfoDict[purchaseItem];
		}

		// The fallback carries chibicrashers_item1's Value of 50 with empty price, title and
		// description.
		return new ItemInfo(PurchaseItem.chibicrashers_item1, string.Empty, string.Empty, string.Empty);
    }
}
