/*
 * Drives the game scenes through the Play base class's script runner and checks survival meters,
 * death and revive, controls, drinking, hunting, spawning, timed tasks and level mode. Each test
 * starts a scene, pushes input or sets state directly, advances frames with Run, then reads fills,
 * scales, texts, scene names and PlayerPrefs. The static helpers reach into the task slot under
 * "sonPos", so tasks can be skipped by shrinking their timer until a wanted task type is active.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Gives xUnit facts direct access to the inherited helpers (Obj, Fill, Run, Scale, TextOf, Attack)
/// so each test reads as a sequence of commands and checks.
/// </summary>
public class PlayTests : Play
{
    /// <summary>
    /// Looks up the Move script each time it is read, so a reference taken before a scene reload
    /// never goes stale.
    /// </summary>
    static Move Player
    {
        get { return Script<Move>(); }
    }

    /// <summary>
    /// Writes the Image fillAmount directly, skipping gameplay, so a meter can be put at an edge
    /// value such as 0 or 0.3 in one step.
    /// </summary>
    static void SetFill(string bar, float value)
    {
        Obj(bar).GetComponent<Image>().fillAmount = value;
    }

    /// <summary>
    /// Only the first child of "sonPos" is inspected; if it has no MonoBehaviour, TryGetComponent
    /// leaves task null and null is returned.
    /// </summary>
    static MonoBehaviour CurrentTask()
    {
        Obj("sonPos").transform.GetChild(0).gameObject.TryGetComponent(out MonoBehaviour task);
        return task;
    }

    // Shortens the current task's time so that it runs out and the next one follows.
    static void TimeOut()
    {
        MonoBehaviour task = CurrentTask();
        // Reflection needs a public instance field named exactly "taskTime"; if the task type
        // lacks it, GetField returns null and SetValue throws.
        task.GetType().GetField("taskTime").SetValue(task, 0.01f);
        // Two frames give the task time to see its expired timer and for the next task to be put
        // in the slot.
        Host.Run("frames 2");
    }

    /// <summary>
    /// Skips tasks until one of type T is active, capped at 200 skips; if the cap is hit, the cast
    /// throws InvalidCastException, or yields null when the slot is empty.
    /// </summary>
    static T TaskUp<T>() where T : MonoBehaviour
    {
        for (int i = 0; i < 200 && !(CurrentTask() is T); i++)
        {
            TimeOut();
        }
        return (T)CurrentTask();
    }

    [Fact]
    public void HungerAndThirstDrainByLevelWarnAndKillOnce()
    {
        StartFreeMode();
        float hug = Fill("hug");
        Run("frames 50");
        // Default drain is expected to be 0.01 of the bar over 50 frames; setting PlayerHugLv to
        // 50 halves that to 0.005, checked to three decimals.
        Assert.Equal(0.01f, hug - Fill("hug"), 3);
        PlayerPrefs.SetInt("PlayerHugLv", 50);
        hug = Fill("hug");
        Run("frames 50");
        Assert.Equal(0.005f, hug - Fill("hug"), 3);
        SetFill("thr", 0.3f);
        Run("frames 1");
        // A thirst fill of 0.3 is low enough to show the thirst warning, while hunger, still near
        // full, shows none.
        Assert.True(Obj("thrstyNotice").activeInHierarchy);
        Assert.False(Obj("hugNotice").activeInHierarchy);
        Assert.False(Obj("diePic").activeInHierarchy);
        SetFill("hug", 0);
        string log = Run("frames 20");
        Assert.True(Obj("diePic").activeInHierarchy);
        // Hunger at zero must kill the player, and the notice must be logged exactly once across
        // 20 frames, not every frame.
        Assert.Single(Regex.Matches(log, "CN_Manager notice"));
    }

    [Fact]
    public void ReviveTakesATokenAndRearmsTheDeathPanel()
    {
        StartFreeMode();
        SetFill("hp", 0);
        // With no FuHuoBi tokens, UseFHB must leave the death panel open.
        Run("frames 1", "call Move UseFHB", "frames 1");
        Assert.True(Obj("diePic").activeInHierarchy);
        PlayerPrefs.SetInt("FuHuoBi", 1);
        Run("call Move UseFHB", "frames 1");
        Assert.False(Obj("diePic").activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("FuHuoBi"));
        // A successful revive consumes the single token and refills both hp and thirst.
        Assert.True(Fill("hp") > 0.99f && Fill("thr") > 0.99f);
        SetFill("thr", 0);
        // Emptying thirst after the revive must raise a fresh notice, showing the death check was
        // reset.
        Assert.Contains("CN_Manager notice", Run("frames 1"));
        Assert.True(Obj("diePic").activeInHierarchy);
    }

    [Fact]
    public void BackToMenuAfterDeathBanksTheRunOnce()
    {
        PlayerPrefs.SetInt("PlayerLevel", 4);
        PlayerPrefs.SetInt("GameCredits", 5);
        StartFreeMode();
        SetFill("thr", 0);
        Run("frames 1", "call Items BackToMenu", "frames 1");
        Assert.Equal("Menu", Scene);
        // Dying at PlayerLevel 4 with 5 credits must bank 7 on BackToMenu, giving 12, and reset
        // the level to 0.
        Assert.Equal(12, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerLevel"));
        PlayerPrefs.SetInt("PlayerLevel", 4);
        StartFreeMode();
        Player.isDie = true;
        Run("frames 5");
        // Setting isDie directly must bank the same 7 again (12 + 7 = 19) and show 7 in credittxt.
        Assert.Equal(19, PlayerPrefs.GetInt("GameCredits"));
        Assert.Equal("7", TextOf("credittxt"));
        Run("call Items ReStart", "frames 1");
        Assert.Equal("GameScene", Scene);
        // ReStart after the banked death must not add credits a second time.
        Assert.Equal(19, PlayerPrefs.GetInt("GameCredits"));
    }

    [Fact]
    public void LevelUpCarriesTheRestOverSeveralLevels()
    {
        StartFreeMode();
        // Granting 50 experience from level 1 is expected to end at LV.2 with 5 left over, saved
        // to PlayerPrefs.
        Run("call Items LevelUp 50");
        Assert.Equal("LV.2", TextOf("lvtext"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerExp"));
    }

    [Fact]
    public void ControlsRunAttackEatJumpCreepHowlPauseAndSound()
    {
        StartFreeMode();
        Animator anm = Obj("player").GetComponent<Animator>();
        float z = Obj("player").transform.position.z;
        Run("hold runButton", "axis Vertical 1", "frames 50");
        Assert.True(Player.isRun);
        // Holding run for 50 frames moves the player 7 units along z and drains ep to 0.8; one
        // attack then takes it to 0.7.
        Assert.Equal(7f, Obj("player").transform.position.z - z, 1);
        Assert.Equal(0.8f, Fill("ep"), 2);
        Run("release runButton", "axis Vertical 0", "hold atkButton", "frames 1");
        Assert.True(anm.GetBool("atk"));
        Assert.Equal(0.7f, Fill("ep"), 2);
        // The second press-release cycle is what leaves the attack flag cleared.
        Run("release atkButton", "frames 1", "hold atkButton", "frames 1", "release atkButton");
        Assert.False(anm.GetBool("atk"));
        Run("hold eatButton", "hold jumpButton", "hold creepButton", "frames 1");
        Assert.True(anm.GetBool("eat") && anm.GetBool("jump") && Player.isCreep);
        Run("frames 1", "release eatButton", "release creepButton", "frames 1");
        Assert.False(anm.GetBool("jump") || anm.GetBool("eat") || Player.isCreep);
        Run("call Move Howl");
        Assert.True(Player.ad3.isPlaying);
        Assert.Contains("interstitial ad", Run("call Move Pause"));
        float hug = Fill("hug");
        Run("frames 20");
        // While paused for 20 frames, PauseBG stays shown and hunger must not drain at all.
        Assert.Equal(1, Scale("PauseBG"));
        Assert.Equal(hug, Fill("hug"));
        Run("call Move Resume", "frames 1");
        Assert.Equal(0, Scale("PauseBG"));
        Assert.True(Fill("hug") < hug);
        Run("call Move SoundControll");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", Player.soundBTImage.sprite.name);
        // Toggling sound back on, then leaving from pause, must restore both volume and timeScale
        // to 1 before the menu loads.
        Run("call Move SoundControll", "call Move Pause", "call Move BackToMenu", "frames 1");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void DrinkingAtTheWaterFillsThirst()
    {
        StartFreeMode();
        Assert.False(Obj("drinkButton").activeInHierarchy);
        SetFill("thr", 0.5f);
        // The drink button only appears after touching a water trigger; after 100 frames of
        // holding, the bar is already back near zero.
        Run("touch wc1", "frames 1", "down drinkButton", "frames 100");
        Assert.True(Obj("drinkButton").activeInHierarchy);
        Assert.True(Fill("drinkBar") < 0.01f);
        // A further 260 frames of holding is expected to fill thirst from 0.5 to full.
        Run("frames 260");
        Assert.True(Fill("thr") > 0.99f);
        Run("leave wc1", "frames 1");
        Assert.False(Obj("drinkButton").activeInHierarchy);
    }

    [Fact]
    public void ReleasingTheDrinkButtonStartsTheDrinkOver()
    {
        StartFreeMode();
        Run("touch wc2", "frames 1", "down drinkButton", "frames 150");
        // 150 frames of holding puts the bar between 0.15 and 0.25.
        Assert.InRange(Fill("drinkBar"), 0.15f, 0.25f);
        Run("up drinkButton", "frames 1");
        // Releasing resets the bar to zero, and holding again for 90 frames still reads zero.
        Assert.Equal(0, Fill("drinkBar"));
        Run("down drinkButton", "frames 90");
        Assert.Equal(0, Fill("drinkBar"));
    }

    [Fact]
    public void HuntingAPigFeedsThePlayerAndLevelsUp()
    {
        // Starting at 15 experience means the pig's reward is checked against a carry-over range
        // of 5 to 9 at LV.1.
        PlayerPrefs.SetInt("PlayerExp", 15);
        StartFreeMode();
        Task1 task = TaskUp<Task1>();
        Pig pig = Obj("pig(Clone)").GetComponent<Pig>();
        Attack("pig(Clone)", 1);
        // One attack leaves the pig at 100 hp; the second kills it and counts it for Task1.
        Assert.Equal(100, pig.Hp);
        Attack("pig(Clone)", 2);
        Assert.True(pig.isDie);
        Assert.Equal(1, task.killPigsAmount);
        // A dead pig enlarges the eat button to 80 by 80 and shows eatprogress.
        Assert.Equal(new Vector2(80, 80), Obj("eatButton").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(1, Scale("eatprogress"));
        Goat elsewhere = Obj("goat(Clone)").GetComponent<Goat>();
        // A goat marked edible elsewhere must survive while only the pig is eaten; Unity's bool
        // conversion makes a destroyed object read false.
        elsewhere.canBeEat = true;
        SetFill("hug", 0.5f);
        Run("hold eatButton", "frames 100");
        Assert.True(Fill("hug") > 0.99f);
        Assert.False(pig);
        Assert.True(elsewhere);
        Assert.Equal("LV.1", TextOf("lvtext"));
        Assert.InRange(PlayerPrefs.GetInt("PlayerExp"), 5, 9);
        Run("call HitMove HitM");
        Assert.Equal("hitPref(Clone)", Obj("HitMove").transform.GetChild(0).name);
    }

    [Fact]
    public void DeadBearsAndBullsCountOnceForTheirTasks()
    {
        StartFreeMode();
        Task3 bears = TaskUp<Task3>();
        Attack("bear(Clone)", 4);
        // Bears need four attacks and bulls three; each kill must count once, and the bull count
        // stays at 1 even after 50 more frames.
        Assert.Equal(1, bears.killBearsAmount);
        Task4 bulls = TaskUp<Task4>();
        Attack("bull(Clone)", 3);
        Run("frames 50");
        Assert.Equal(1, bulls.killBullsAmount);
        Assert.Equal("1/2", bulls.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void WildlifeIsKeptAroundThePlayerAndWalksUp()
    {
        StartFreeMode();
        Run("frames 5");
        // After five frames the scene holds 2 bears and 3 of each other tagged kind.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("bear").Length);
        foreach (string kind in new[] { "pig", "wolf", "goat", "bull", "dear" })
        {
            Assert.Equal(3, GameObject.FindGameObjectsWithTag(kind).Length);
        }
        Transform player = Obj("player").transform;
        // Tagged clones are taken as the spawned animals; at least one must start 44 or more units
        // from the player.
        GameObject[] animals = Engine.Objects.Where(g => g.name.EndsWith("(Clone)") && g.tag != "Untagged").ToArray();
        float[] before = animals.Select(a => Vector3.Distance(a.transform.position, player.position)).ToArray();
        Assert.Contains(before, d => d >= 44);
        Run("frames 100");
        for (int i = 0; i < animals.Length; i++)
        {
            // Any animal that started 44 or more away must close in by more than one unit within
            // 100 frames.
            Assert.True(before[i] < 44 || Vector3.Distance(animals[i].transform.position, player.position) < before[i] - 1);
        }
    }

    [Fact]
    public void TasksCountDownAndADrinkFinishesOne()
    {
        StartFreeMode();
        Assert.Equal(1, Obj("sonPos").transform.childCount);
        Task6 task = TaskUp<Task6>();
        Run("frames 1");
        // The countdown is shown as mm:ss under three minutes, such as 02:59.
        Assert.Matches(@"^0[0-2]:[0-5]\d$", task.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
        Run("touch wc1", "frames 1", "down drinkButton", "frames 1");
        Assert.Equal("1/1", task.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(1, Scale("TaskFinished"));
        Assert.Equal("50XP", TextOf("finsishText2"));
        // A finished task pays 50 experience; with the level thresholds spent, 50 - 20 - 25 leaves
        // 5.
        Assert.Equal(50 - 20 - 25, PlayerPrefs.GetInt("PlayerExp"));
        Run("frames 105");
        // Within 105 frames the finished task is destroyed and another takes the slot.
        Assert.False(task);
        Assert.NotNull(CurrentTask());
        Task5 run = TaskUp<Task5>();
        // Setting runAmount just under its goal lets a few frames of running finish Task5.
        run.runAmount = 999.9f;
        Run("hold runButton", "frames 5");
        Assert.Equal(1, Scale("TaskFinished"));
    }

    [Fact]
    public void ATaskThatRunsOutIsRemovedWithoutExperience()
    {
        StartFreeMode();
        MonoBehaviour task = CurrentTask();
        // A one-second timer reads 00:00 after 45 frames and is gone 7 frames later, paying no
        // experience.
        task.GetType().GetField("taskTime").SetValue(task, 1f);
        Run("frames 45");
        Assert.Equal("00:00", task.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
        Run("frames 7");
        Assert.False(task);
        Assert.NotNull(CurrentTask());
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerExp"));
    }

    [Fact]
    public void LevelOneWonPaysGoldAndUnlocksLevelTwo()
    {
        Host.Start("Menu");
        Run("frames 1", "click lv1");
        FramesUntil("LevelMode");
        Run("frames 2");
        // Level 1's goal text is shown, and the mission panel stays hidden until the pig dies.
        Assert.Equal("目标：找到并击杀一只猪！", TextOf("taskNotice"));
        Assert.Equal(0, Scale("MissionState"));
        Attack("pig(Clone)", 3);
        Assert.Equal(1, Scale("taskStateTextOk"));
        Assert.Equal(1, Scale("MissionState"));
        // Winning pays 20 credits and, once back in the menu, unlocks lv2 but not lv3.
        Assert.Equal(20, PlayerPrefs.GetInt("GameCredits"));
        Assert.Contains("interstitial ad", Run("call LvFinal BackToMenu", "frames 2"));
        Assert.Equal("Menu", Scene);
        Assert.False(Obj("lockLv2").activeInHierarchy);
        Assert.True(Obj("lockLv3").activeInHierarchy);
    }

    [Fact]
    public void LevelLostShowsFailureAndMutesThenRestarts()
    {
        Host.Start("Menu");
        Run("frames 1", "click lv2");
        FramesUntil("LevelMode");
        Run("frames 2");
        Assert.Equal("目标：找到并击杀一只熊！", TextOf("taskNotice"));
        SetFill("hp", 0);
        Run("frames 2");
        Assert.Equal(1, Scale("taskStateTextFail"));
        Assert.Equal(1, Scale("MissionState"));
        // Losing shows the fail text and mutes audio; Restart reloads LevelMode with the text
        // hidden and volume back at 1.
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("interstitial ad", Run("call LvFinal Restart", "frames 2"));
        Assert.Equal("LevelMode", Scene);
        Assert.Equal(0, Scale("taskStateTextFail"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Theory]
    [InlineData("kbear", "bear(Clone)", 4, "Level1")]
    [InlineData("kdear", "dear(Clone)", 2, "Level2")]
    [InlineData("kbull", "bull(Clone)", 3, "Level3")]
    [InlineData("kgoat", "goat(Clone)", 3, "Level4")]
    [InlineData("kwolf", "wolf(Clone)", 2, null)]
    public void EachKindsKillWinsItsLevel(string level, string animal, int attacks, string unlocks)
    {
        // LevelName selects the target animal; each win pays 20 credits and sets the next level's
        // key to 1, with no key checked for kwolf.
        PlayerPrefs.SetString("LevelName", level);
        Host.Start("LevelMode");
        Run("frames 2");
        Attack(animal, attacks);
        Assert.Equal(1, Scale("taskStateTextOk"));
        Assert.Equal(20, PlayerPrefs.GetInt("GameCredits"));
        if (unlocks != null)
        {
            Assert.Equal(1, PlayerPrefs.GetInt(unlocks));
        }
        SetFill("hp", 0);
        Run("frames 2");
        // Dropping hp after a win must not show the fail text.
        Assert.Equal(0, Scale("taskStateTextFail"));
    }
}
