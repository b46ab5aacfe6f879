// The native side's callbacks, sent as UnitySendMessage does to the common object that the
// game builds (`send CommonManager …`), and a purchase request made on the game's PurchaseManager
// reaching the plug-in. Nothing in the stand-in answers a purchase: only these tests play the
// native side's answer.
using Play;
using UnityEngine;
using Xunit;

public class NativeTests : GameTest
{
    // The store's second item (its id is the enum name, as the native side sends it).
    static readonly PurchaseInfo.PurchaseItem Item = (PurchaseInfo.PurchaseItem)1;

    static PurchaseManager Shop => SingletonMonoBehaviour<PurchaseManager>.Instance;

    [Fact]
    public void PurchaseReachesThePluginAndOnlyTheNativeAnswerPaysOrFails()
    {
        Start();
        Run("send CommonManager SetItemInfo " + Item + "#¥240#No ads#A day without ads");
        PurchaseInfo.ItemInfo? bought = null;
        int failed = 0;

        Shop.Purchase(Item, i => bought = i, () => failed++);
        EngineHost.Run(1);
        Assert.True(Printed("[log] " + Item));
        Assert.Null(bought);
        Assert.Equal(0, failed);

        Run("send CommonManager FailedToPurchase " + Item);
        Assert.Equal(1, failed);
        Assert.Null(bought);

        Shop.Purchase(Item, i => bought = i, () => failed++);
        Run("send CommonManager SuccessToPurchase " + Item);
        Assert.Equal(1, failed);
        Assert.Equal("¥240", bought.Value.PriceText);
        Assert.Equal("No ads", bought.Value.Title);
        Assert.Equal("A day without ads", bought.Value.Description);
        Assert.Equal(100, bought.Value.Value);
    }

    [Fact]
    public void ShortItemInfoIsRefusedSoTheItemAnswersBlankAndAnAnswerWithoutARequestIsIgnored()
    {
        Start();
        Run("send CommonManager SuccessToPurchase " + Item, "send CommonManager SetItemInfo " + Item + "#¥240#No ads");
        Assert.True(Printed("[log] Itemの情報が足りません"));

        PurchaseInfo.ItemInfo? bought = null;
        Shop.Purchase(Item, i => bought = i);
        Run("send CommonManager FailedToPurchase " + Item, "send CommonManager SuccessToPurchase " + Item);
        Assert.Equal("", bought.Value.PriceText);
        Assert.Equal("", bought.Value.Title);

        // A message whose method takes no such argument is reported, and the game goes on.
        Run("send CommonManager Purchase " + Item, "look");
        Assert.True(Printed("[error] Purchase"));
        Assert.True(Printed("scene: Title"));
    }

    [Fact]
    public void AdInitialisationSetsTheReviewFlagAndUpdatesTheSceneAd()
    {
        Start();
        var ads = SingletonMonoBehaviour<AdManager>.Instance;
        Assert.False(ads.IsReviewing);
        Assert.Equal(1, Count("CommonPlugin.updateAd(0)"));

        Run("send CommonManager OnInitNative true");
        Assert.True(ads.IsReviewing);
        Assert.True(Printed("[log] OnInitNative : True"));
        Assert.Equal(2, Count("CommonPlugin.updateAd(0)"));
    }
}
