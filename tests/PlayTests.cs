/*
 * Exercises gameplay in scene 1 by loading a level with GameTest.Level and driving it with trigger
 * messages (Touch), UI button methods and timed steps. Results are read from the GamePlaymanager,
 * GamePlayUI, LevelsManager and LookingTarget singletons. Level objects are reached by child index
 * paths under LevelsManager.levels, so the tests depend on each level's hierarchy order. Judging
 * by how the tests use them, Player(0) is the lifeguard, 1 the fireman, 2 the boat and 3 the
 * ambulance. Each rescue stage is checked through which objects are active, the arrow's Target,
 * which camera scripts are enabled and the static ActivityManager.activityCounter.
 */
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Play, scene 1.</summary>
public class PlayTests : GameTest
{
    static GamePlayUI UI
    {
        get { return GamePlayUI._instance; }
    }

    static GamePlaymanager Manager
    {
        get { return GamePlaymanager._instance; }
    }

    /// <summary>
    /// One row per level gives the active player, the timer's minutes, the name of the first arrow
    /// target, and whether the fire extinguisher button is shown instead of the swim up and down
    /// buttons.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1, "girl", false)]
    [InlineData(2, 0, 3, "BoatPoint", false)]
    [InlineData(3, 1, 2, "victim", true)]
    [InlineData(4, 0, 5, "BoatPoint", false)]
    [InlineData(5, 1, 5, "Fire", true)]
    [InlineData(6, 1, 5, "Fire", true)]
    [InlineData(7, 0, 5, "girl", false)]
    [InlineData(8, 1, 5, "Fire", true)]
    [InlineData(9, 1, 5, "Fire", true)]
    [InlineData(10, 0, 5, "BoatPoint", false)]
    public void LevelLoadActivatesTheLevelPlayerTimerAndArrow(int levelNo, int player, int minutes, string target, bool fire)
    {
        Level(levelNo);
        // Only the chosen level is active, and the boat is also active on levels 2, 4 and 10.
        Assert.Equal(Enumerable.Range(1, 10).Select(n => n == levelNo), LevelsManager._instance.levels.Select(l => l.activeSelf));
        Assert.True(Player(player).activeSelf);
        Assert.Equal(new[] { 2, 4, 10 }.Contains(levelNo), Player(2).activeSelf);
        // The level's player is moved to that level's spawn point.
        AssertNear(LevelsManager._instance.characterSpawnPoint[levelNo - 1].transform.position, Player(player).transform.position);
        Assert.Equal(minutes, UI.timer.GetComponent<Timer>().minutes);
        // Target?.name gives null when the level starts with no arrow target.
        Assert.Equal(target, Target?.name);
        Assert.Equal(fire, UI.fireExting.activeSelf);
        Assert.Equal(!fire, UI.su.activeSelf && UI.sd.activeSelf);
        // The arrow text is shown only on level 1 and is hidden within five seconds.
        Assert.Equal(levelNo == 1, Manager.arrowtext.activeSelf);
        Engine.Run(5f);
        Assert.False(Manager.arrowtext.activeSelf);
    }

    [Fact]
    public void MissionTextIsTypedThenOkShowsTheGame()
    {
        Level(2);
        var story = Scenes.Get<UITextTypeWriter>();
        // The mission text is typed at 10 characters a second, with a typewriter clip at half
        // volume, and is complete after the next 10 seconds.
        int typed = story.txt.text.Length;
        Engine.Run(1f);
        Assert.Equal(typed + 10, story.txt.text.Length);
        Assert.Equal("typewriter", Scenes.Get<SoundManager>().soundManagerAudioSource.clip.name);
        Assert.Equal(0.5f, Scenes.Get<SoundManager>().soundManagerAudioSource.volume);
        Engine.Run(10f);
        Assert.Equal("Shark Attack on the boeat, Go Fast and rescue the people.", story.txt.text);

        // OK swaps from the story camera _cam[1] to _cam[0], shows the game UI and hides the story
        // object.
        story.OkButton();
        Assert.False(story._cam[1].activeSelf);
        Assert.True(story._cam[0].activeSelf);
        Assert.True(story.UI.activeSelf);
        Assert.False(story.gameObject.activeSelf);
    }

    [Fact]
    public void TimerCountsDownAndFailsTheLevelAtZero()
    {
        Level(1);
        // Skipping the objective hides its panel and starts the visible timer.
        UI.skipObjective();
        Assert.False(UI.objectivPanel.activeSelf);
        Assert.True(UI.timer.activeSelf);
        var label = UI.timer.GetComponent<Text>();
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        // Minutes and seconds are written without zero padding: "1:0", then "0:59" one second
        // later, then "0:0" when the fail panel opens.
        Assert.Equal("1:0", label.text);
        Engine.Run(1f);
        Assert.Equal("0:59", label.text);
        Assert.False(UI.failPanel.activeSelf);
        Engine.Run(60f);
        Assert.Equal("0:0", label.text);
        Assert.True(UI.failPanel.activeSelf);

        Level(1);
        // With seconds set to 0, the timer already reads "0:59" after 0.2 s and fails within the
        // next 59 seconds.
        UI.timer.GetComponent<Timer>().seconds = 0;
        UI.skipObjective();
        Engine.Run(0.2f);
        Assert.Equal("0:59", UI.timer.GetComponent<Text>().text);
        Engine.Run(59f);
        Assert.True(UI.failPanel.activeSelf);
    }

    [Fact]
    public void LevelOneSwimmerIsCarriedToTheShore()
    {
        Level(1);
        var lifeguard = Player(0);
        var rescue = lifeguard.GetComponent<ActivityManager>();
        var girl = Manager.victimGirl;
        // Touching the swimmer hides her, shows the victim girl and activates the shore point at
        // (0, 0), which becomes the arrow target.
        Touch(lifeguard, LevelChild(1, 0, 2));
        Assert.True(girl.activeSelf);
        Assert.False(LevelChild(1, 0, 2).activeSelf);
        Assert.True(LevelChild(1, 0, 0).activeSelf);
        Assert.Same(LevelChild(1, 0, 0), Target);

        // Carrying her out of the water puts her at bcpos, marks her carried and gives the
        // lifeguard the FiremanModified controller. Putting her back in the water moves her to
        // hbpos and ends the carry.
        rescue.carriedVictimOutOfWater();
        AssertNear(Manager.bcpos.transform.position, girl.transform.position);
        Assert.True(girl.GetComponent<Animator>().GetBool("isCarried"));
        Assert.Equal("FiremanModified", lifeguard.GetComponent<Animator>().runtimeAnimatorController.name);
        rescue.carriedVictimInsideWater();
        AssertNear(Manager.hbpos.transform.position, girl.transform.position);
        Assert.False(girl.GetComponent<Animator>().GetBool("isCarried"));

        var exit = LevelChild(1, 0, 1);
        // Level child (0, 1) shows its first child while the lifeguard is inside its trigger and
        // hides it again on exit.
        Touch(lifeguard, exit);
        Assert.True(Child(exit, 0).activeSelf);
        lifeguard.SendMessage("OnTriggerExit", exit.GetComponent<Collider>());
        Assert.False(Child(exit, 0).activeSelf);

        girl.transform.rotation = Quaternion.Euler(0, 90, 0);
        // Reaching the shore releases the girl from any parent, faces her along +x, sets the
        // rescued flag, and the success panel is open 2.6 s later.
        Touch(lifeguard, LevelChild(1, 0, 0));
        AssertNear(Vector3.right, girl.transform.forward);
        Assert.Null(girl.transform.parent);
        Assert.Equal(-36f, girl.transform.position.y);
        Assert.True(girl.GetComponent<Animator>().GetBool("isHumanRescued"));
        Engine.Run(2.6f);
        Assert.True(UI.successPanel.activeSelf);
    }

    /// <summary>Boards the boat, parks it and brings both swimmers to it, checking each step.</summary>
    static void BoatRescue(int levelNo)
    {
        // Used on levels 2 and 4, which share the same hierarchy for the boarding point, parking
        // point and the two swimmers.
        var lifeguard = Player(0);
        var boat = Player(2);
        var camera = Manager.camera;
        // Boarding starts a screen fade, and 1.1 s later control has passed to the boat: vehicle
        // panel, boat driver shown, physics on, car camera on, third-person camera off, minimap
        // following the boat and the lifeguard hidden.
        Touch(lifeguard, LevelChild(levelNo, 0, 0));
        Assert.True(camera.GetComponent<CameraFade>().screenFade.enabled);
        Engine.Run(1.1f);
        Assert.True(UI.vehiclePanel.activeSelf);
        Assert.False(UI.characterPanel.activeSelf);
        Assert.True(Manager.boatDriver.activeSelf);
        Assert.False(boat.GetComponent<Rigidbody>().isKinematic);
        Assert.True(camera.GetComponent<RCC_Camera>().enabled);
        Assert.False(camera.GetComponent<vThirdPersonCamera>().enabled);
        Assert.Same(boat, Manager.target.GetComponent<bl_MiniMap>().m_Target);
        Assert.False(lifeguard.activeSelf);
        var park = LevelChild(levelNo, 1, 0);
        Assert.Same(park, Target);

        // Parking swaps back after 1.1 s, with the lifeguard shown, the car camera off and the
        // minimap following him; the counter then reads 2.
        Touch(boat, park);
        Engine.Run(1.1f);
        Assert.False(park.GetComponent<bl_MiniMapItem>().enabled);
        Assert.True(lifeguard.activeSelf);
        Assert.True(UI.characterPanel.activeSelf);
        Assert.False(camera.GetComponent<RCC_Camera>().enabled);
        Assert.Same(lifeguard, Manager.target.GetComponent<bl_MiniMap>().m_Target);
        Assert.Equal(2, ActivityManager.activityCounter);

        // Each swimmer first becomes the target, and touching them moves the target to the boat's
        // pick point; touching that point seats them.
        foreach (int swimmer in new[] { 1, 2 })
        {
            Assert.Same(LevelChild(levelNo, 1, swimmer), Target);
            Touch(lifeguard, LevelChild(levelNo, 1, swimmer));
            Assert.Same(Manager.boatpickpoint, Target);
            Touch(lifeguard, Manager.boatpickpoint);
        }
        // Both victims end up parented to the boat at its two seat points.
        Assert.Same(boat.transform, Manager.victimGirl.transform.parent);
        Assert.Same(boat.transform, Manager.victimMan.transform.parent);
        AssertNear(Manager.boatfvp.transform.position, Manager.victimGirl.transform.position);
        AssertNear(Manager.boatsvp.transform.position, Manager.victimMan.transform.position);
    }

    [Fact]
    public void BoatLevelTwoCompletesWithTwoSwimmersRescued()
    {
        Level(2);
        BoatRescue(2);
        // On level 2 the two swimmers bring the counter to 4, which completes the level.
        Assert.Equal(4, ActivityManager.activityCounter);
        Engine.Run(2.6f);
        Assert.True(UI.successPanel.activeSelf);
    }

    [Fact]
    public void BoatLevelFourStartsTheSecondBoatTrip()
    {
        Level(4);
        BoatRescue(4);
        // On level 4 the counter still reads 2 after the swimmers, and the level continues with a
        // second boat trip instead of success: level child 2 appears and its first child becomes
        // the target.
        Assert.Equal(2, ActivityManager.activityCounter);
        Engine.Run(1.1f);
        Assert.False(UI.successPanel.activeSelf);
        Assert.True(UI.vehiclePanel.activeSelf);
        Assert.True(LevelChild(4, 2).activeSelf);
        Assert.Same(LevelChild(4, 2, 0), Target);
        Touch(Player(2), LevelChild(4, 2, 0));
        Engine.Run(2.6f);
        Assert.True(UI.successPanel.activeSelf);
    }

    [Fact]
    public void LevelThreeFireVictimIsCarriedToThePickPoint()
    {
        Level(3);
        var fireman = Player(1);
        var victim = LevelChild(3, 0, 1);
        // Picking up the victim parents them to the fireman, marks them carried, swaps to the
        // FiremanModified controller and hides the carried extinguisher.
        Touch(fireman, victim);
        Assert.Same(fireman.transform, victim.transform.parent);
        Assert.True(victim.GetComponent<Animator>().GetBool("isCarried"));
        Assert.Equal("FiremanModified", fireman.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(Manager.feCarrying.activeSelf);
        // Within 0.6 s the victim loses the capsule collider and sits at a fixed offset from the
        // fireman, and the arrow points to the drop point (1, 0).
        Engine.Run(0.6f);
        Assert.Null(victim.GetComponent<CapsuleCollider>());
        AssertNear(new Vector3(0, -1.5f, 0.21f), victim.transform.localPosition);
        Assert.Same(LevelChild(3, 1, 0), Target);

        // Dropping off the victim undoes the carry and restores the MeleeFireman controller, and
        // no target is left.
        Touch(fireman, LevelChild(3, 1, 0));
        Assert.Null(victim.transform.parent);
        Assert.False(victim.GetComponent<Animator>().GetBool("isCarried"));
        Assert.Equal("MeleeFireman", fireman.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Null(Target);
        Engine.Run(2.6f);
        Assert.True(UI.successPanel.activeSelf);
        // Completing level 3 stores 4 as the next level and never leaves fewer than four levels
        // unlocked.
        Assert.Equal(4, PlayerPrefs.GetInt("levelno"));
        Assert.True(PlayerPrefs.GetInt("totallevels") >= 4);
    }

    [Fact]
    public void LevelSixVictimGoesByAmbulanceToTheFinalPoint()
    {
        Level(6);
        var fireman = Player(1);
        var ambulance = Player(3);
        // Touching the victim brings in the ambulance at level child (1, 1). After 0.6 s the
        // hand-over point (1, 0) is the target, and handing over hides the whole group 1.1 s
        // later.
        Touch(fireman, LevelChild(6, 0, 1));
        Assert.True(ambulance.activeSelf);
        AssertNear(LevelChild(6, 1, 1).transform.position, ambulance.transform.position);
        Engine.Run(0.6f);
        Assert.Same(LevelChild(6, 1, 0), Target);

        Touch(fireman, LevelChild(6, 1, 0));
        Engine.Run(1.1f);
        Assert.False(LevelChild(6, 1).activeSelf);
        DriveTheAmbulanceToTheFinalPoint(fireman, LevelChild(6, 2, 0));
    }

    [Fact]
    public void LevelSevenSwimmerGoesByAmbulanceToTheFinalPoint()
    {
        Level(7);
        var lifeguard = Player(0);
        var ambulance = Player(3);
        // The touch shows the girl and the ambulance at (0, 2) and points to (0, 0).
        Touch(lifeguard, LevelChild(7, 0, 1));
        Assert.True(Manager.victimGirl.activeSelf);
        Assert.True(ambulance.activeSelf);
        AssertNear(LevelChild(7, 0, 2).transform.position, ambulance.transform.position);
        Assert.Same(LevelChild(7, 0, 0), Target);
        Engine.Step(0.1f);
        lifeguard.GetComponent<ActivityManager>().carriedVictimOutOfWater();
        AssertNear(Manager.bcpos.transform.position, Manager.victimGirl.transform.position);

        // Touching (0, 0) switches to the vehicle panel at once, and 1.1 s later the girl is
        // hidden.
        Touch(lifeguard, LevelChild(7, 0, 0));
        Assert.True(UI.vehiclePanel.activeSelf);
        Engine.Run(1.1f);
        Assert.False(Manager.victimGirl.activeSelf);
        DriveTheAmbulanceToTheFinalPoint(lifeguard, LevelChild(7, 1, 0));
    }

    /// <summary>After the hand-over the ambulance is driven with the car camera to the final point.</summary>
    static void DriveTheAmbulanceToTheFinalPoint(GameObject rescuer, GameObject finalPoint)
    {
        // Shared by levels 6 and 7: the car camera follows the ambulance and the rescuer is hidden
        // until the level ends.
        var ambulance = Player(3);
        Assert.True(UI.vehiclePanel.activeSelf);
        Assert.Same(finalPoint, Target);
        Assert.Same(ambulance.transform, Manager.camera.GetComponent<RCC_Camera>().playerCar);
        Assert.True(Manager.camera.GetComponent<RCC_Camera>().enabled);
        Assert.False(rescuer.activeSelf);
        // Reaching the final point makes the ambulance kinematic, and the success panel opens 2.6
        // s later.
        Touch(ambulance, finalPoint);
        Assert.True(ambulance.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(2.6f);
        Assert.True(UI.successPanel.activeSelf);
    }

    /// <summary>
    /// Sends spray hits until the fire reports itself out. The 300-hit cap keeps the loop finite,
    /// and the final step lets the game react to the fire going out.
    /// </summary>
    static void PutOut(GameObject fire)
    {
        var detection = fire.GetComponent<ParicleColliderDetection>();
        // The cap also bounds the test's running time if a fire never reports itself out.
        for (int i = 0; i < 300 && !detection.isfireExtinguished; i++)
        {
            fire.SendMessage("OnParticleCollision", UI.fireExting);
        }
        Engine.Step(0.1f);
    }

    [Fact]
    public void SprayPutsOutFiresAndTheLastCompletesTheLevel()
    {
        Level(5);
        var spray = UI.fireExting.GetComponent<FireExtinguisher>();
        // Pressing shows the spray emitter, its sound and the action pose, hides the carried
        // extinguisher and sets isSpray; releasing reverses each of these.
        spray.buttonDown();
        Assert.True(spray.waterSprayEmitter.activeSelf && spray.waterSpraySound.activeSelf && Manager.feAction.activeSelf);
        Assert.False(Manager.feCarrying.activeSelf);
        Assert.True(Player(1).GetComponent<Animator>().GetBool("isSpray"));
        spray.buttonUp();
        Assert.False(spray.waterSprayEmitter.activeSelf || spray.waterSpraySound.activeSelf || Manager.feAction.activeSelf);
        Assert.True(Manager.feCarrying.activeSelf);

        var first = LevelChild(5, 0);
        var second = LevelChild(5, 1);
        first.SendMessage("OnParticleCollision", UI.fireExting);
        // A single hit shrinks the particle start size to 0.995.
        Assert.Equal(0.995f, first.GetComponent<ParticleSystem>().main.startSize.constant, 4);
        PutOut(first);
        // A fire that is out loses its tag and box collider, its second child goes idle, and the
        // arrow moves on to the next fire.
        Assert.Equal("Untagged", first.tag);
        Assert.Null(first.GetComponent<BoxCollider>());
        Assert.True(Child(first, 1).GetComponent<Animator>().GetBool("isIdle"));
        Assert.Same(second, Target);
        Assert.False(UI.successPanel.activeSelf);
        PutOut(second);
        // Putting out the last fire clears the target and completes the level.
        Assert.Null(Target);
        Engine.Run(2.6f);
        Assert.True(UI.successPanel.activeSelf);
    }

    [Fact]
    public void FireOutOnLevelThreeLooksForThePickPointNotTheNextFire()
    {
        Level(3);
        // The arrow starts on the victim, level child (0, 1).
        Assert.Same(LevelChild(3, 0, 1), Target);
        PutOut(LevelChild(3, 0, 0));
        // The pick point shows only once the victim is carried, so the search finds nothing yet.
        Assert.Null(Target);
        Engine.Run(3f);
        // Putting out the fire on level 3 does not complete the level.
        Assert.False(UI.successPanel.activeSelf);
    }

    [Fact]
    public void OnlyABurningFireKillsThePlayer()
    {
        Level(8);
        var fireman = Player(1);
        // Colliding with a fire that is out leaves health at 100, while a burning fire sets it to
        // 0.
        PutOut(LevelChild(8, 0));
        fireman.SendMessage("OnCollisionEnter", new Collision(LevelChild(8, 0)));
        Assert.Equal(100f, fireman.GetComponent<vThirdPersonController>().currentHealth);
        fireman.SendMessage("OnCollisionEnter", new Collision(LevelChild(8, 1)));
        Assert.Equal(0f, fireman.GetComponent<vThirdPersonController>().currentHealth);
    }

    [Fact]
    public void LevelCompleteShowsSuccessRaisesProgressAndFreezes()
    {
        // Android is selected so the success ad is shown. The total of 7 is set after loading, so
        // it is the value levelComplete sees.
        Level(4, true);
        PlayerPrefs.SetInt("totallevels", 7);
        UI.skipObjective();
        Engine.Step(0.1f);
        var label = UI.timer.GetComponent<Text>();
        Manager.StartCoroutine("levelComplete");
        Assert.Equal("success", Scenes.Get<SoundManager>().soundManagerAudioSource.clip.name);
        int ads = Ads();
        // The success panel is still hidden at 2.4 s and shown by 2.6 s, together with the rate-us
        // panel because this is level 4.
        Engine.Run(2.4f);
        Assert.False(UI.successPanel.activeSelf);
        string time = label.text;
        Engine.Run(0.2f);
        Assert.True(UI.successPanel.activeSelf);
        Assert.True(UI.rateUsPanel.activeSelf);
        // The next level becomes 5, while a total already above that stays at 7; exactly one ad is
        // added and time is frozen.
        Assert.Equal(5, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(7, PlayerPrefs.GetInt("totallevels"));
        Assert.Equal(ads + 1, Ads());
        Assert.True(Time.timeScale < 0.001f);
        // Even with the time scale put back to 1, the timer text does not change, so the timer has
        // stopped for good.
        Time.timeScale = 1f;
        Engine.Run(2f);
        Assert.Equal(time, label.text);
    }

    [Fact]
    public void LevelCompleteRaisesTotalLevelsAndShowsRateUsOnlyAfterLevelsOneAndFour()
    {
        Level(2);
        PlayerPrefs.SetInt("totallevels", 2);
        Manager.StartCoroutine("levelComplete");
        Engine.Run(2.6f);
        // Completing level 2 with two levels unlocked raises the total to 3 and shows no rate-us
        // panel.
        Assert.Equal(3, PlayerPrefs.GetInt("totallevels"));
        Assert.False(UI.rateUsPanel.activeSelf);
    }

    [Fact]
    public void LevelFailShowsOnceStopsTheTimerAndShowsOneAdLater()
    {
        Level(1, true);
        UI.skipObjective();
        Engine.Step(0.1f);
        var label = UI.timer.GetComponent<Text>();
        int ads = Ads();
        // Calling levelFail twice must still give one fail panel, one fail clip and one ad.
        Manager.levelFail();
        Manager.levelFail();
        Assert.True(UI.failPanel.activeSelf);
        Assert.Equal("fail", Scenes.Get<SoundManager>().soundManagerAudioSource.clip.name);
        string time = label.text;
        // The timer is frozen at once. No ad appears within 2.9 s, and one does by 3.1 s.
        Engine.Run(2.9f);
        Assert.Equal(time, label.text);
        Assert.Equal(ads, Ads());
        Engine.Run(0.2f);
        Assert.Equal(ads + 1, Ads());
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void EnemyDeathsCompleteTheLevelAtTheLimit()
    {
        Level(1);
        // With a limit of 2, the first death completes nothing even after 3 s, and the second one
        // does.
        LevelsManager._instance.enemyLimit = 2;
        Manager.checkEnemyTotalDeath();
        Engine.Run(3f);
        Assert.False(UI.successPanel.activeSelf);
        Manager.checkEnemyTotalDeath();
        Engine.Run(3f);
        Assert.True(UI.successPanel.activeSelf);
    }

    [Fact]
    public void PauseInfoAndRateUsPanels()
    {
        Level(3, true);
        int ads = Ads();
        // Pause freezes time, opens the panel and shows one ad; resume puts the time scale back to
        // 1.
        UI.pause();
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(UI.pausePanel.activeSelf);
        Assert.Equal(ads + 1, Ads());
        UI.resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UI.pausePanel.activeSelf);
        UI.ActiveInfo();
        Assert.True(UI.infoscreen.activeSelf);
        UI.deActiveInfo();
        Assert.False(UI.infoscreen.activeSelf);
        UI.rateUsPanel.SetActive(true);
        UI.no();
        Assert.False(UI.rateUsPanel.activeSelf);
    }

    /// <summary>
    /// Presses a button and then takes two steps, as Level does after a load, so a requested scene
    /// reload has happened before its state is read.
    /// </summary>
    static void Press(System.Action button)
    {
        button();
        Engine.Step(0.1f);
        Engine.Step(0.1f);
    }

    [Fact]
    public void RestartMainMenuAndNextLoadTheRightScene()
    {
        Level(3);
        UI.pause();
        // Restarting from the pause menu restores the time scale and reloads the same level 3.
        Press(UI.pauseRestart);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(LevelsManager._instance.levels[2].activeSelf);
        Press(UI.pauseMainMenu);
        Assert.Equal(0, Engine.LoadedScene);

        Level(3);
        PlayerPrefs.SetInt("levelno", 4);
        // Restarting from the success panel sets levelno back from 4 to 3, so the level just
        // finished is played again.
        Press(UI.levelCompRestart);
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.True(LevelsManager._instance.levels[2].activeSelf);
        Press(UI.levelFailRestart);
        Assert.True(LevelsManager._instance.levels[2].activeSelf);
        Press(UI.levelEndMainMenu);
        Assert.Equal(0, Engine.LoadedScene);

        Level(3);
        PlayerPrefs.SetInt("levelno", 4);
        PlayerPrefs.SetInt("totallevels", 4);
        // Next goes back to the menu with level selection open and level 4 (selector 3)
        // highlighted.
        Press(UI.next);
        Assert.Equal(0, Engine.LoadedScene);
        var menu = Scenes.Get<MainMenuManager>();
        Assert.True(menu.levelSelectionPanel.activeSelf);
        Assert.True(menu.levelSelectors[3].activeSelf);
    }
}
