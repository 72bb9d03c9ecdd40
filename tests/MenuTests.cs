/*
 * Drives the splash, loading and menu scenes end to end: each test starts a scene with Host.Start,
 * feeds host command strings such as frames, click and call through Play.Run, then checks object
 * activity, panel scale, on-screen text, PlayerPrefs and the text the game logged during those
 * commands. Play's constructor clears PlayerPrefs and sets the payment stub to unpaid before every
 * test, so any saved values a test relies on, such as credits or skill levels, are set before
 * Host.Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashWaitsTwoSecondsThenRunsTheBarToMenuWhileTheTextBlinks()
    {
        Host.Start("FirstLoad");
        Run("frames 25");
        float alpha = Obj("splashText").GetComponent<Text>().color.a;
        Run("frames 74");
        // The text alpha read at frame 25 must differ 74 frames later, which is how the blink is
        // checked; the still empty percentage shows the bar has not begun.
        Assert.NotEqual(alpha, Obj("splashText").GetComponent<Text>().color.a);
        Assert.Equal("", TextOf("progressAmount"));
        string shown = "";
        // shown holds the text read at the start of the last frame spent in FirstLoad, so the
        // scene must switch to Menu once the bar shows 95 to 99 percent, before 100 appears; the
        // loop gives up after 1000 frames.
        for (int i = 0; i < 1000 && Scene == "FirstLoad"; i++)
        {
            shown = TextOf("progressAmount");
            Run("frames 1");
        }
        Assert.InRange(int.Parse(shown.TrimEnd('%')), 95, 99);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void LoadingScreensRunTheirBarIntoTheGameScenes()
    {
        Host.Start("Loading");
        Run("frames 60");
        // Sixty frames in, the slider must be partway, between 10 and 90 percent, with a percent
        // label.
        Assert.InRange(Obj("rogressbar").GetComponent<Slider>().value, 0.1f, 0.9f);
        Assert.EndsWith("%", TextOf("progresstext"));
        FramesUntil("GameScene");
        Host.Start("LoadLvMode");
        FramesUntil("LevelMode");
    }

    [Fact]
    public void ModePickerOpensClosesAndEachModeShowsAnAd()
    {
        Host.Start("Menu");
        Run("frames 1", "call Menu StartGame");
        Assert.Equal(1, Scale("selectLvBg"));
        Run("click closeModeSelectBt");
        Assert.Equal(0, Scale("selectLvBg"));
        // Run returns only what was logged during its own commands, so this checks that this
        // click, not an earlier one, asked for an interstitial ad.
        Assert.Contains("interstitial ad", Run("click lvModeBt"));
        Assert.True(Obj("LevelsBg").activeInHierarchy);
        Run("click CloseLvBgBt");
        Assert.False(Obj("LevelsBg").activeInHierarchy);
        Assert.Contains("interstitial ad", Run("click freeModeBt", "frames 1"));
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void LevelButtonsStoreTheLevelAndLocksFollowTheUnlocks()
    {
        PlayerPrefs.SetInt("Level1", 1);
        Host.Start("Menu");
        Run("frames 1");
        Assert.True(Obj("lockLv2").activeInHierarchy);
        Assert.False(Obj("lockLv3").activeInHierarchy);
        Assert.Contains("rewarded ad LockLev", Run("call Menu UnLock 3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.False(Obj("lockLv5").activeInHierarchy);
        Run("click lv4", "frames 1");
        Assert.Equal("kbull", PlayerPrefs.GetString("LevelName"));
        Assert.Equal("LoadLvMode", Scene);
    }

    [Fact]
    public void UpgradesChargeByLevelAndShowOneLackNotice()
    {
        // Worked costs: with 60 credits at thirst level 4 the shown cost is 34; paying leaves 26
        // and the next cost reads 40. UpHp plus UpHug then cost 20 together, leaving 6, too little
        // for UpEp or another UpThirsty, and those two refusals must leave only one notice under
        // lackPos.
        PlayerPrefs.SetInt("GameCredits", 60);
        PlayerPrefs.SetInt("PlayerThirstyLv", 4);
        Host.Start("Menu");
        Run("frames 1");
        Assert.Equal("34", TextOf("tht"));
        Run("call Menu UpThirsty");
        Assert.Equal(26, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerThirstyLv"));
        Assert.Equal("LV.5", TextOf("lvthir"));
        Assert.Equal("40", TextOf("tht"));
        Run("call Menu UpHp", "call Menu UpHug");
        Assert.Equal(6, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal("LV.1", TextOf("lvhp"));
        Run("call Menu UpEp", "call Menu UpThirsty");
        Assert.Equal(6, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal("LV.0", TextOf("lvep"));
        Assert.Equal(1, Obj("lackPos").transform.childCount);
    }

    [Fact]
    public void CreditPacksStayUnpaidUntilBillingSaysPaid()
    {
        Host.Start("Menu");
        Run("frames 1");
        // While paid is false the stub logs each request but never calls success, so no credits or
        // FuHuoBi arrive.
        Assert.Contains("MiliPay request 0", Run("call Menu SixYuan", "call Menu TenYuan", "call Menu TwentyYuan", "call Menu FuHuoBi"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(0, PlayerPrefs.GetInt("FuHuoBi"));
        MiliPay.Instance.paid = true;
        Run("call Menu SixYuan", "call Menu TenYuan", "call Menu TwentyYuan", "call Menu FuHuoBi", "frames 1");
        // Once paid, the three credit packs together add 800 credits, FuHuoBi stores 2, and a
        // buyOk clone is shown.
        Assert.Equal(800, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(2, PlayerPrefs.GetInt("FuHuoBi"));
        Assert.Equal("800", TextOf("moneyShopGolds"));
        Assert.True(Obj("buyOk(Clone)").activeInHierarchy);
    }

    [Fact]
    public void RewardedAdAddsTenCredits()
    {
        Host.Start("Menu");
        Assert.Contains("rewarded ad AddCoins", Run("frames 1", "call Menu AddCredit", "frames 1"));
        Assert.Equal(10, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal("10", TextOf("lviupMoney"));
        Assert.Equal("10", TextOf("skinShopGolds"));
    }

    [Fact]
    public void PanelsOpenAndCloseAndTheMenuQuits()
    {
        Host.Start("Menu");
        Run("frames 1", "call Menu OnShop");
        Assert.Equal(1, Scale("shop"));
        Run("call Menu CloseShop", "click OpenMoneyShop");
        Assert.Equal(0, Scale("shop"));
        Assert.True(Obj("moneyShopUI").activeInHierarchy);
        Run("click CloseMoneyShop", "call Menu PropertyRise");
        Assert.False(Obj("moneyShopUI").activeInHierarchy);
        Assert.Equal(1, Scale("LvUpBG"));
        Run("click LvupGotoShop");
        Assert.Equal(0, Scale("LvUpBG"));
        Assert.Equal(1, Scale("shop"));
        Assert.True(Obj("moneyShopUI").activeInHierarchy);
        Run("call Menu PropertyRise", "call Menu CloseLvUop");
        Assert.Equal(0, Scale("LvUpBG"));
        Assert.Contains("customer service", Run("call KeFuScripts KeFuBtn"));
        Assert.False(Host.quit);
        Run("call Menu ExitGame");
        Assert.True(Host.quit);
        Host.Start("Menu");
        Run("frames 1", "call KeFuScripts QuitBtn");
        Assert.True(Host.quit);
    }

    [Fact]
    public void SkinsAreBoughtWithCreditsAndWorn()
    {
        // With 200 credits, skin 1 costs 150 and is worn at once; skin 2 is refused with 50 left
        // and two tries give one notice; skin 3 is worn at the start, and switching between it and
        // the owned skin 1 leaves credits at 50.
        PlayerPrefs.SetInt("GameCredits", 200);
        Host.Start("Menu");
        Run("frames 1");
        Assert.True(Obj("u3").activeInHierarchy);
        Run("click buyskin1Button", "frames 1");
        Assert.Equal(50, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal("50", TextOf("skinShopShowMoney"));
        Assert.Equal("s1", PlayerPrefs.GetString("NowSkin"));
        Assert.True(Obj("u1").activeInHierarchy);
        Assert.False(Obj("u3").activeInHierarchy);
        Run("click buyskin2Button", "click buyskin2Button", "frames 1");
        Assert.Equal("", PlayerPrefs.GetString("hasBuySkin2"));
        Assert.Equal(1, Obj("lackPos").transform.childCount);
        Run("click buyskin3Button", "click buyskin1Button", "frames 1");
        Assert.Equal(50, PlayerPrefs.GetInt("GameCredits"));
        Assert.True(Obj("u1").activeInHierarchy);
        Run("click buyskin3Button", "frames 1");
        Assert.True(Obj("u3").activeInHierarchy);
        Assert.Equal("unusePic1", Obj("buyskin3Button").GetComponent<Image>().sprite.name);
    }
}
