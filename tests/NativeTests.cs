// Job 16: the native side's callbacks, sent by message to the manager's object by name as
// UnitySendMessage does (Host.Send), and a purchase request reaching the plug-in. Nothing in the
// stand-in answers a purchase: only these tests play the native side's answer.
using System;
using Play;
using UnityEngine;
using Xunit;

public class NativeTests : GameTest
{
    // The store's second item (its id is the enum name, as the native side sends it).
    static readonly PurchaseInfo.PurchaseItem Item = (PurchaseInfo.PurchaseItem)1;

    static PurchaseManager NewShop()
    {
        var shop = new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
        EngineHost.Frame();
        return shop;
    }

    [Fact]
    public void PurchaseReachesThePluginAndOnlyTheNativeAnswerPaysOrFails()
    {
        var shop = NewShop();
        Host.Send("PurchaseManager", "SetItemInfo", Item + "#¥240#No ads#A day without ads");
        PurchaseInfo.ItemInfo? bought = null;
        int failed = 0;

        shop.Purchase(Item, i => bought = i, () => failed++);
        EngineHost.Run(1);
        Assert.True(Printed("[log] " + Item));
        Assert.Null(bought);
        Assert.Equal(0, failed);

        Host.Send("PurchaseManager", "FailedToPurchase", Item.ToString());
        Assert.Equal(1, failed);
        Assert.Null(bought);

        shop.Purchase(Item, i => bought = i, () => failed++);
        Host.Send("PurchaseManager", "SuccessToPurchase", Item.ToString());
        Assert.Equal(1, failed);
        Assert.Equal("¥240", bought.Value.PriceText);
        Assert.Equal("No ads", bought.Value.Title);
        Assert.Equal("A day without ads", bought.Value.Description);
        Assert.Equal(100, bought.Value.Value);
    }

    [Fact]
    public void ShortItemInfoIsRefusedSoTheItemAnswersBlankAndAnAnswerWithoutARequestIsIgnored()
    {
        var shop = NewShop();
        Host.Send("PurchaseManager", "SuccessToPurchase", Item.ToString());
        Host.Send("PurchaseManager", "SetItemInfo", Item + "#¥240#No ads");
        Assert.True(Printed("[log] Itemの情報が足りません"));

        PurchaseInfo.ItemInfo? bought = null;
        shop.Purchase(Item, i => bought = i);
        Host.Send("PurchaseManager", "FailedToPurchase", Item.ToString());
        Host.Send("PurchaseManager", "SuccessToPurchase", Item.ToString());
        Assert.Equal("", bought.Value.PriceText);
        Assert.Equal("", bought.Value.Title);
    }

    [Fact]
    public void AdInitialisationSetsTheReviewFlagAndUpdatesTheSceneAd()
    {
        foreach (var name in new[] { "Title", "StageSelect", "Load", "Game" }) EngineHost.RegisterScene(name, () => { });
        EngineHost.LoadScene("Game");
        var managers = new GameObject("CommonManager");
        managers.AddComponent<CommonNativeManager>();
        managers.AddComponent<RankingManager>();
        var ads = new GameObject("AdManager").AddComponent<AdManager>();
        EngineHost.Frame();
        Assert.False(ads.IsRevewing);
        Assert.Equal(1, Count("CommonPlugin.updateAd(3)"));

        Host.Send("AdManager", "OnInitNative", "true");
        Assert.True(ads.IsRevewing);
        Assert.True(Printed("[log] OnInitNative : True"));
        Assert.Equal(2, Count("CommonPlugin.updateAd(3)"));
    }
}
