/*
 * Exercises the start menu: its delayed medium banner, its link and share buttons, the Escape exit
 * dialog, the promotion carousel, and remove-ads purchases through IAPManager and AdsManagerNew.
 * Results are read from the Showing set of ads, the URLs PlayerLoop records, saved prefs and the
 * captured console log.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Levels;

public class MenuTests : Play
{
    [Fact]
    public void MenuShowsButtonsThenMediumBannerAndPlayLoadsCharacterSelection()
    {
        // The load and first 0.05-second run are split from the next 0.1 seconds, so the medium
        // banner must appear between the two checks.
        Application.LoadLevel(0);
        PlayerLoop.Run(0.05f);
        StartScene menu = Find<StartScene>("StartScene");
        Assert.False(menu.ExitPanel.activeSelf);
        Assert.True(menu.Buttons.activeSelf);
        Assert.DoesNotContain("medium banner", Showing);
        PlayerLoop.Run(0.1f);
        Assert.Contains("medium banner", Showing);

        // Three of the four buttons record a URL, while Share shows a share sheet instead.
        menu.RateUs();
        menu.More();
        menu.PromotionalAD();
        menu.Share();
        Assert.Equal(3, PlayerLoop.OpenedURLs.Count);
        Assert.Contains("share sheet", Showing);

        // Play saves DestroyefbBanner as 1 and loads level 1 at once.
        menu.Play();
        Assert.Equal(1, PlayerPrefs.GetInt("DestroyefbBanner"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EscapeOpensTheExitDialogThatEscapeOrNoCloseAndYesQuits()
    {
        Open(0);
        PlayerLoop.Run(0.1f);
        StartScene menu = Find<StartScene>("StartScene");
        // The dialog is opened twice: the first pass closes it with Escape and the second with No,
        // and each opening shows a video ad.
        for (int close = 0; close < 2; close++)
        {
            PlayerLoop.Press(KeyCode.Escape);
            PlayerLoop.Run(0.02f);
            Assert.Contains("video", Showing);
            Assert.True(menu.ExitPanel.activeSelf);
            Assert.False(menu.Buttons.activeSelf);
            if (close == 0) PlayerLoop.Press(KeyCode.Escape);
            else menu.No();
            PlayerLoop.Run(0.02f);
            Assert.False(menu.ExitPanel.activeSelf);
            Assert.True(menu.Buttons.activeSelf);
        }

        // Yes hides the medium banner and quits the application.
        menu.Yes();
        Assert.DoesNotContain("medium banner", Showing);
        Assert.True(PlayerLoop.Quit);
    }

    [Fact]
    public void CarouselStepsEveryFiveSecondsAndOpensThePageShown()
    {
        Open(0);
        Scrollbar bar = Find<Scrollbar>("Promotion");
        // The value holds through 4.9 seconds and steps by 0.25 at 5; CallFunction then opens
        // exactly one URL for the page shown.
        PlayerLoop.Run(4.9f);
        Assert.Equal(0, bar.value);
        PlayerLoop.Run(0.1f);
        Assert.Equal(0.25f, bar.value);
        Find<Scolling>("Promotion").CallFunction();
        Assert.Contains("construction.duty", Assert.Single(PlayerLoop.OpenedURLs));
    }

    [Fact]
    public void CarouselWrapsFromOneToZeroAndAValueOffTheStepsOpensNothing()
    {
        Open(0);
        Scrollbar bar = Find<Scrollbar>("Promotion");
        // From 1 the next step wraps to 0 rather than 1.25, and 0.3 lies off the 0.25 steps, so it
        // opens no URL.
        bar.value = 1;
        PlayerLoop.Run(5);
        Assert.Equal(0, bar.value);

        bar.value = 0.3f;
        Find<Scolling>("Promotion").CallFunction();
        Assert.Empty(PlayerLoop.OpenedURLs);
    }

    [Fact]
    public void RemoveAdsIsDeclinedByTheStoreAndAProcessedPurchaseStopsTheAds()
    {
        Open(0);
        // The store declines the purchase through OnPurchaseFailed, so Removeads stays 0 and
        // banners still show.
        IAPManager.Instace.RemoveAdd();
        Assert.Contains("OnPurchaseFailed", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
        AdsManagerNew.Instance.showBanner();
        Assert.Contains("banner", Showing);

        Showing.Clear();
        // A processed removeads purchase sets both Removeads and DestroyefbBanner to 1, after
        // which banner, interstitial and video calls add nothing to Showing.
        IAPManager.Instace.ProcessPurchase(new PurchaseEventArgs(new Product("removeads", ProductType.NonConsumable)));
        Assert.Equal(1, PlayerPrefs.GetInt("Removeads"));
        Assert.Equal(1, PlayerPrefs.GetInt("DestroyefbBanner"));
        AdsManagerNew.Instance.showBanner();
        AdsManagerNew.Instance.ShowInterstitial();
        AdsManagerNew.Instance.ShowUnityAd();
        Assert.Empty(Showing);
    }

    [Fact]
    public void RemoveAddsBeforeTheStoreStartsAndOtherProductsLeaveTheAds()
    {
        // A new app start: the store reference is static and outlives the levels.
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.LoadLevel(0);
        IAPManager store = Find<IAPManager>("IAPManager");
        // With no store controller, RemoveAdd logs that buying failed because the store is not
        // initialized.
        store.RemoveAdd();
        Assert.Contains("BuyProductID FAIL. Not initialized.", log.ToString());

        // The test product id raises no asserted failure, the coins id logs as unrecognized, and
        // neither one sets Removeads.
        store.ProcessPurchase(new PurchaseEventArgs(new Product("android.test.purchased", ProductType.Consumable)));
        store.ProcessPurchase(new PurchaseEventArgs(new Product("coins", ProductType.Consumable)));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'coins'", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
    }
}
