/*
 * Drives the main menu the way a player would, clicking MainInfo methods through Game and checking
 * fragments of the rendered screen and of the saved prefs file. Each test writes a prefs string
 * before launch, then covers first launch, loading saved progress, the garage, switching and
 * buying cars, the unlock panel and ability upgrades, checking coin counts, prices, colours and
 * tips. The last test goes to play and back home to check that PlayManager stays a single
 * instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchGrantsCarZeroAndShowsIt()
    {
        // With empty prefs the game treats this as a first launch and must grant car 0 and save
        // it.
        string screen = Game.Start("");

        // The level label shows BestLevel plus one: no BestLevel gives LEVEL 1, and BestLevel=2
        // below gives LEVEL 3.
        Assert.Contains("Canvas/Top: Coins \"0\"; Level \"LEVEL  1\"", screen);
        Assert.Contains("Canvas/UnlockPanel: Car [Car0]; Name \"CAR 0\"", screen);
        Assert.Contains("HaveCar0=1", Game.Saved());
    }

    [Fact]
    public void SavedProgressIsLoadedAndKeptBetweenLaunches()
    {
        string screen = Game.Start("PlayerCoins=1500\nBestLevel=2\nHaveCar0=1\nPlayerSpeedLevel=1");
        Assert.Contains("Coins \"1500\"; Level \"LEVEL  3\"", screen);
        // Speed level 1 shows 270mph at price 200; buying it costs 200, so 1500 becomes 1300 and
        // the next level shows 300mph at 400.
        Assert.Contains("Explain \"SPEED: 270mph\"; Price \"200\"", screen);
        Assert.DoesNotContain("UnlockPanel", screen);

        Game.Do("click MainInfo.BuyAbility");
        // Restarting the host on the same prefs file proves the purchase was written to disk, not
        // only held in memory.
        Host.Start("MainScene", Game.Prefs);

        Assert.Contains("Coins \"1300\"; Level \"LEVEL  3\"", Host.Screen());
        Assert.Contains("Explain \"SPEED: 300mph\"; Price \"400\"", Host.Screen());
    }

    [Fact]
    public void GarageShowsOwnedAndLockedCars()
    {
        Game.Start("PlayerCoins=500\nHaveCar0=1\nHaveCar5=1");

        string screen = Game.Do("click MainInfo.SetGaragePanel true");
        // 500 coins is below the 1000 car price, so the price is drawn red.
        Assert.Contains("Canvas/GaragePanel: BuyCarPrice \"1000\" red", screen);
        // Only the car in use gets the green background; owned car 5 has none, and unowned car 6
        // shows a black lock.
        Assert.Contains("Slot0: Background [] green; Car [Car0]; Name \"CAR 0\"", screen);
        Assert.Contains("Slot5: Background []; Car [Car5]; Name \"CAR 5\"", screen);
        Assert.Contains("Slot6: Background []; Car [Lock] black; Name \"CAR 6\"", screen);

        Assert.DoesNotContain("GaragePanel", Game.Do("click MainInfo.SetGaragePanel false"));
    }

    [Fact]
    public void SwitchCarTakesOnlyOwnedCars()
    {
        Game.Start("HaveCar0=1\nHaveCar3=1");
        Game.Do("click MainInfo.SetGaragePanel true");

        // Car 3 is owned, so the switch shows a tip, turns its slot green, changes mesh and paint,
        // and saves PlayerUseCar.
        string screen = Game.Do("click MainInfo.SwitchCar 3");
        Assert.Contains("Canvas/TipsPanel: Tip \"CAR SWITHCED\"", screen);
        Assert.Contains("Slot3: Background [] green", screen);
        Assert.Contains("car: mesh Car3, paint Car3", screen);
        Assert.Contains("PlayerUseCar=3", Game.Saved());

        // Car 4 is not owned, so the car stays Car3 and the slot stays locked.
        screen = Game.Do("click MainInfo.SwitchCar 4");
        Assert.Contains("car: mesh Car3, paint Car3", screen);
        Assert.Contains("Slot4: Background []; Car [Lock] black", screen);
        // The tip panel from the earlier switch has closed after 1.6 more seconds.
        Assert.DoesNotContain("TipsPanel", Game.Do("wait 1.6"));
    }

    [Fact]
    public void BuyCarUnlocksARandomUnownedCarForAThousandCoins()
    {
        Game.Start("PlayerCoins=1500\nHaveCar0=1");

        string screen = Game.Do("click MainInfo.BuyCar");
        Assert.Contains("Coins \"500\"", screen);
        // The search starts at index 1 to skip car 0, which was already owned, so the first owned
        // index it finds is the car just bought.
        int bought = System.Array.FindIndex(MainInfo.Instance.HasCar, 1, owned => owned == 1);
        Assert.True(bought > 0);
        Assert.Contains("Canvas/UnlockPanel: Car [Car" + bought + "]; Name \"CAR " + bought + "\"", screen);
        Assert.Contains("HaveCar" + bought + "=1", Game.Saved());

        // The second purchase needs 1000 but only 500 is left, so it shows a tip and the coins
        // stay the same.
        Assert.Contains("Tip \"LACK OF MONEY\"", Game.Do("click MainInfo.BuyCar"));
        Assert.Contains("Coins \"500\"", Host.Screen());
    }

    [Fact]
    public void AllOwnedStopsTheSale()
    {
        // Builds lines HaveCar0=1 through HaveCar17=1, marking all 18 cars as owned.
        Game.Start("PlayerCoins=5000\n" + string.Join("\n", Enumerable.Range(0, 18).Select(i => "HaveCar" + i + "=1")));

        Assert.Contains("BuyCarPrice \"All OWNED!\"", Game.Do("click MainInfo.SetGaragePanel true"));
        string screen = Game.Do("click MainInfo.BuyCar");
        Assert.Contains("Tip \"All OWNED!\"", screen);
        Assert.Contains("Coins \"5000\"", screen);
    }

    [Fact]
    public void UnlockPanelClosesOnlyAfterItsShow()
    {
        Game.Start("");

        // A hide click right after start is ignored while the panel is still showing; after a
        // second the same click closes it.
        Assert.Contains("UnlockPanel", Game.Do("click MainInfo.UnlockPanelHide"));
        Game.Do("wait 1");
        Assert.DoesNotContain("UnlockPanel", Game.Do("click MainInfo.UnlockPanelHide"));
    }

    [Fact]
    public void AbilityUpgradesSpendCoinsUpToMax()
    {
        // 150 coins, and brake level 4 already shows MAX.
        Game.Start("PlayerCoins=150\nHaveCar0=1\nPlayerBrakeLevel=4");

        // Page 1 is the acceleration page; paying 100 leaves 50, which is under the next price of
        // 200, so that price turns red.
        Assert.Contains("Explain \"ACCELE: 50m/s\"; Price \"100\"", Game.Do("click MainInfo.PageSwitch 1"));
        string screen = Game.Do("click MainInfo.BuyAbility");
        Assert.Contains("Coins \"50\"", screen);
        Assert.Contains("AccelePage [PageSelected]; BrakePage [PageIdle]; Explain \"ACCELE: 60m/s\"; Price \"200\" red", screen);
        Assert.Contains("PlayerAcceleLevel=1", Game.Saved());

        Assert.Contains("Explain \"BRAKE: 250m/s\"; Price \"MAX\"", Game.Do("click MainInfo.PageSwitch 2"));
        // Buying at MAX spends nothing, and coins stay at 50.
        Assert.Contains("Coins \"50\"", Game.Do("click MainInfo.BuyAbility"));
    }

    [Fact]
    public void PlayAndHomeKeepOnePlayManager()
    {
        Game.Start("PlayerCoins=70\nHaveCar0=1");
        // The instance is kept so it can be compared after the round trip through the play scene.
        PlayManager first = PlayManager.Instance;

        Assert.Contains("--- PlayScene", Game.Do("click MainInfo.PlayGame"));
        Assert.Contains("AdditionButton [AdditionOn]", Game.Do("click UGUICountroll.AdditionBtnState 1"));
        string screen = Game.Do("click UGUICountroll.Home");

        Assert.Contains("--- MainScene", screen);
        Assert.Contains("Coins \"70\"", screen);
        Assert.Same(first, PlayManager.Instance);
        // Exactly one engine object holds a PlayManager after returning home, so reloading the
        // menu scene does not create a second one.
        Assert.Single(Engine.objects, go => go.GetComponent<PlayManager>() != null);
    }
}
