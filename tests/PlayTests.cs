/*
 * Plays the driving level through Game.Play and checks both the rendered screen text and live
 * scene objects. Tests move time forward with wait, touch and hold commands or with single
 * Engine.Frame calls. Some first set state directly on Game_Manager, the car's transform and
 * rigidbody, or EventSystem. They then check level building, speed and braking effects, win and
 * loss panels, rewards and coins, saved scores, contact on slopes, the train, the novice hint and
 * the camera.
 */
using System.Text.RegularExpressions;
using GameEnumData;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Reads the digits after "X" and two spaces in the end panel's Reward label; if that label is
    /// not on screen, the group is empty and int.Parse throws, failing the test.
    /// </summary>
    static int Reward(string screen)
    {
        return int.Parse(Regex.Match(screen, "Reward \"X  (\\d+)\"").Groups[1].Value);
    }

    [Fact]
    public void LevelIsBuiltUnderTheManagerPastTheLastPrefabToo()
    {
        Game.Play("HaveCar0=1\nBestLevel=3");

        // The level root is taken as the parent of a Road-tagged object; it must sit under
        // Game_Manager at local (0, 0.8, 0.5) and the round must be in the Start state.
        Transform level = GameObject.FindGameObjectWithTag("Road").transform.parent;
        Assert.Same(Game_Manager.Instance.transform, level.parent);
        Assert.Equal(new Vector3(0f, 0.8f, 0.5f), level.localPosition);
        Assert.Equal(GameState.Start, Game_Manager.Instance.state);
    }

    [Fact]
    public void BoughtSpeedDrivesTheCarAndHoldingBrakesIt()
    {
        // With speed level 2 the car shows 360mph at first and 300mph after two seconds.
        Assert.Contains("Speed \"SPEED:360mph\"", Game.Play("HaveCar0=1\nPlayerSpeedLevel=2"));
        Assert.Contains("Speed \"SPEED:300mph\"", Game.Do("wait 2"));

        // Execute returns the screen while the touch is still held for 0.3 s, so braking is caught
        // in progress.
        string held = Host.Execute("touch 0.3");
        int speed = int.Parse(Regex.Match(held, "SPEED:(\\d+)mph").Groups[1].Value);
        int rate = int.Parse(Regex.Match(held, "particles: BrakeParticle, (\\d+) a second").Groups[1].Value);
        Assert.InRange(speed, 200, 280);
        // The particle rate follows the speed with integer division: at 240mph, 240/6 = 40, so the
        // rate must be 44 to 46.
        Assert.InRange(rate, speed / 6 + 4, speed / 6 + 6);
        Assert.Contains("sound: CarSound plays BrakeSound", held);
        // While braking the car is tilted; it returns to 0 degrees within two seconds after
        // release.
        Assert.DoesNotContain("tilt 0 deg", held);

        // Screen after the touch ends shows the released state, with no brake particles or sound.
        string released = Host.Screen();
        Assert.DoesNotContain("BrakeParticle", released);
        Assert.DoesNotContain("sound: CarSound", released);
        Assert.Contains("tilt 0 deg", Game.Do("wait 2"));
    }

    [Fact]
    public void TouchOnTheUIDoesNotBrake()
    {
        Game.Play();
        Game.Do("wait 2");

        // Marking pointer 0 as over the UI makes the touch not count as a brake, so speed stays at
        // 240mph, the unbraked default after two seconds.
        EventSystem.current.pointersOverUI.Add(0);
        string held = Host.Execute("touch 0.3");
        Assert.Contains("Speed \"SPEED:240mph\"", held);
        Assert.DoesNotContain("BrakeParticle", held);
    }

    [Fact]
    public void TimeUpLosesOnceWithTheFailCoins()
    {
        Game.Play("PlayerCoins=100\nHaveCar0=1");

        // Holding the brake for 31 s keeps the car from finishing, so the timer reaches zero and
        // the round is lost.
        string screen = Game.Do("hold 31");
        Assert.Contains("Time \"00:00\"", screen);
        Assert.Contains("Title \"YOU FAIL!\"; Tip \"Time up !\"", screen);
        Assert.Equal(6, Reward(screen));
        Assert.Equal(106, PlayManager.Instance.PlayerCoins);
        // Coins stay at 106 after more time passes, so the 6 fail coins are paid only once.
        Game.Do("wait 2");
        Assert.Equal(106, PlayManager.Instance.PlayerCoins);
    }

    [Fact]
    public void StoppingInTheEndZoneWins()
    {
        Game.Play("PlayerCoins=100\nHaveCar0=1");
        // After 14.4 s of driving, a 2-second brake stops the car inside the end zone.
        Game.Do("wait 14.4");

        string screen = Game.Do("hold 2");
        Assert.Contains("particles: Fireworks", screen);
        Assert.Contains("sound: Music plays FinishSound", screen);
        Assert.False(Game.Car().GetComponent<Rigidbody>().useGravity);
        // The win effects start at once, but the end panel appears only after a further 3 seconds.
        Assert.DoesNotContain("EndPanel", screen);

        screen = Game.Do("wait 3");
        Assert.Contains("Title \"YOU WIN!\"; Tip \"Shorten time to win more reward !\"; Level \"LEVEL 1\"; Score \"SCORE: 00:15.", screen);
        Assert.Contains("BestTime \"BEST SCORE: 00:15.", screen);
        Assert.Contains("sound: Music plays WinSound", screen);
        // The reward depends on the finishing time and must be added to the 100 starting coins.
        Assert.InRange(Reward(screen), 125, 133);
        Assert.Equal(100 + Reward(screen), PlayManager.Instance.PlayerCoins);
        // The escaped dot matches a 15-second score with a fractional part.
        Assert.Matches("Level0Score=15\\.", Game.Saved());
        Assert.Contains("BestLevel=1", Game.Saved());
    }

    [Fact]
    public void FallingIntoTheDeathzoneLoses()
    {
        Game.Play("PlayerCoins=100\nHaveCar0=1");

        // Without braking, the car falls into the deathzone within 25 s; the 9-coin reward is
        // paid, but BestLevel is not saved.
        string screen = Game.Do("wait 25");
        Assert.Contains("Title \"YOU FAIL!\"; Tip \"Brake earlier to aviod fall down !\"; Level \"LEVEL 1\"; Score \"SCORE: NOT FINISHED\"", screen);
        Assert.Contains("sound: Music plays LoseSound", screen);
        Assert.Equal(9, Reward(screen));
        Assert.Equal(109, PlayManager.Instance.PlayerCoins);
        Assert.DoesNotContain("BestLevel", Game.Saved());
    }

    [Fact]
    public void TurningOverLoses()
    {
        Game.Play();
        Game.Do("wait 1");

        // Flipping the car 180 degrees about its own x axis must end the round within 0.1 s.
        Game.Car().transform.Rotate(180f, 0f, 0f, Space.Self);
        Assert.Contains("Title \"YOU FAIL!\"; Tip \"Decelerat avoid turn over !\"", Game.Do("wait 0.1"));
    }

    [Fact]
    public void SlopesKeepTheCarInContact()
    {
        Game.Play();
        Game.Do("wait 3.5");

        // From the road over the Uphill and the Downhill and back onto the road.
        for (int frame = 0; frame < 360; frame++)
        {
            Engine.Frame();
            Assert.True(PlayerMove.Instance.HasCollide);
        }
        Assert.InRange(Game.Car().transform.position.x, 14f, 16f);
        Assert.Contains("Speed \"SPEED:240mph\"", Host.Screen());
    }

    [Fact]
    public void TrainPausesAtItsEndsAndCarriesTheCar()
    {
        Game.Play();
        Transform train = GameObject.FindGameObjectWithTag("Train").transform;
        // The round over, the car neither thrusts nor brakes: it stands where it is put.
        Game_Manager.Instance.state = GameState.End;
        // The car is placed at x 18 with zero velocity, so only the train moves it.
        Game.Car().transform.position = new Vector3(18f, 1.05f, 0.5f);
        Game.Car().GetComponent<Rigidbody>().velocity = Vector3.zero;

        Game.Do("wait 1");
        Assert.InRange(train.localPosition.x, 16.9f, 17f);
        // The car's world x stays with the train's local x, showing that the train carries the
        // car.
        Assert.InRange(Game.Car().transform.position.x, 16.9f, 17.05f);
        Game.Do("wait 1.5");
        // After 2.5 s the train pauses exactly at 16, and a second later it has moved back to
        // about 16.5.
        Assert.Equal(16f, train.localPosition.x);
        Assert.InRange(Game.Car().transform.position.x, 15.95f, 16.05f);
        Game.Do("wait 1");
        Assert.InRange(train.localPosition.x, 16.4f, 16.6f);
    }

    [Fact]
    public void NoviceHintLoopsInItsZoneAndClosesAtTheEnd()
    {
        Assert.Contains("Canvas/NovicePanel: Hand [HoldToBrake]", Game.Play());
        // The hand animation plays once the car has been in the hint zone for 1.5 s.
        Assert.Contains("animation: Hand playing", Game.Do("wait 1.5"));

        Game.Do("wait 2");
        // Ending the round by death closes the novice panel within 0.1 s.
        Game_Manager.Instance.GameOverDeath("Decelerat avoid turn over !");
        Assert.DoesNotContain("NovicePanel", Game.Do("wait 0.1"));
    }

    [Fact]
    public void CameraFollowsTheCarThenZoomsIn()
    {
        Game.Play();
        Game.Do("wait 2");

        Vector3 car = Game.Car().transform.localPosition;
        Vector3 camera = Camera.main.transform.localPosition;
        // The camera keeps a fixed offset of (-0.77, +0.8, -0.77) from the car's local position,
        // with a 60-degree field of view.
        Assert.Equal(new Vector3(car.x - 0.77f, car.y + 0.8f, car.z - 0.77f), camera);
        Assert.Equal(60f, Camera.main.fieldOfView);

        Game_Manager.Instance.GameOverDeath("Decelerat avoid turn over !");
        Game.Do("wait 1");
        // One second after the loss the zoom narrows the field of view by about 1.6, compared to
        // one decimal place.
        Assert.Equal(60f - 1.6f, Camera.main.fieldOfView, 1);
    }
}
