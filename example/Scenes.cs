/*
 * Builds each scene in code when Engine loads it. Register hands the two builders to Engine, which
 * runs one while its building flag is set, so scripts added here are only woken once the whole
 * tree exists. Make and Trigger create every object, parenting and tagging it before setting
 * whether it is active. The helpers below assemble repeated pieces: the player characters,
 * swimmers, fires, and the boat and fire level layouts. The menu builder wires MainMenuManager to
 * its panels and ten level buttons. The gameplay builder wires GamePlayUI, GamePlaymanager and
 * LevelsManager to the HUD, four playable characters and ten level roots.
 */
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two build scenes, as code that creates the objects, components and references the scripts
/// look up: scene 0 "MainMenu" and scene 1 "GamePlay".
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These index and name pairs must match what Engine.SceneIndex looks up. That method turns a
    /// name passed to Application.LoadLevelAsync back into its index.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, "MainMenu", BuildMainMenu);
        Engine.RegisterScene(1, "GamePlay", BuildGamePlay);
    }

    /// <summary>The first component of that type in the loaded scene.</summary>
    public static T Get<T>() where T : Component
    {
        // Objects are searched in creation order, so with several components of a type the
        // earliest object wins. The result is null when no object carries one.
        return Engine.SceneObjects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// Tag and parent are set before SetActive, so active = false makes this object inactive in its
    /// own right. An active child under a hidden parent keeps activeSelf true but is not active in
    /// the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The tag is always passed here, unlike Make, where it defaults to Untagged. T picks the
    /// collider: a box for points, a capsule for people.
    /// </summary>
    static GameObject Trigger<T>(string name, GameObject parent, string tag, bool active = true) where T : Collider
    {
        var go = Make(name, parent, active, tag);
        go.AddComponent<T>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Each scene builds its own SoundManager, since loading a scene destroys every object of the
    /// one before. The clips are empty AudioClip objects told apart only by name.
    /// </summary>
    static void Sound()
    {
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.soundManagerAudioSource = Make("Effects", sound.gameObject).AddComponent<AudioSource>();
        sound.generalButtonAudioSource = Make("Buttons", sound.gameObject).AddComponent<AudioSource>();
        sound.generalButtonClip = new AudioClip { name = "button" };
        sound.typewriter = new AudioClip { name = "typewriter" };
        sound.humanHit = new AudioClip { name = "humanHit" };
        sound.humanDeath = new AudioClip { name = "humanDeath" };
        sound.pickup = new AudioClip { name = "pickup" };
        sound.success = new AudioClip { name = "success" };
        sound.fail = new AudioClip { name = "fail" };
    }

    static void BuildMainMenu()
    {
        Sound();
        Make("AdsNetwork").AddComponent<AdsNetwork>();
        Make("Purchaser").AddComponent<Purchaser>();
        Make("BlockAds");
        var menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
        menu.mainMenuPanel = Make("MainMenuPanel");
        menu.garagePanel = Make("GaragePanel", null, false);
        menu.exitPanel = Make("ExitPanel", null, false);
        menu.players = new[] { Make("Lifeguard", null, false), Make("Fireman", null, false), Make("Rescuer", null, false) };
        menu.scrollValue = Make("Scrollbar");
        menu.scrollValue.AddComponent<Scrollbar>().value = 1f;

        var selection = Make("LevelSelectionPanel", null, false);
        menu.levelSelectionPanel = selection;
        var levels = Make("Levels", selection);
        Make("Title", levels);
        menu.lockImgs = new GameObject[10];
        menu.levelSelectors = new GameObject[10];
        // Ten level buttons are named "1" to "10", which is the name Program finds the first one
        // by. For i = 0 the Lock is made inactive, so only level 1 shows unlocked, and every
        // Highlight starts hidden.
        for (int i = 0; i < 10; i++)
        {
            var button = Make((i + 1).ToString(), levels);
            button.AddComponent<Button>();
            menu.lockImgs[i] = Make("Lock", button, i > 0);
            menu.levelSelectors[i] = Make("Highlight", button, false);
        }
        Make("Play", Make("PlayBar", selection)).AddComponent<Button>();
        selection.AddComponent<LevelSelection>();

        menu.loading = Make("Loading", null, false);
        // The loading bar starts empty at fillAmount 0 and is read by Program while scene 0 is
        // still loaded.
        var bar = Make("Bar", menu.loading).AddComponent<Image>();
        bar.fillAmount = 0;
        menu.loading.AddComponent<Loading>().bar = bar;
    }

    /// <summary>
    /// Every player starts inactive and tagged Player, and gets the same four components whether it
    /// is a person or a vehicle. Callers retag the vehicles afterwards.
    /// </summary>
    static GameObject Player(string name)
    {
        var player = Make(name, null, false, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<vThirdPersonController>();
        player.AddComponent<ActivityManager>();
        return player;
    }

    /// <summary>
    /// A rescued person is a capsule trigger tagged victim unless another tag is given.
    /// </summary>
    static GameObject Swimmer(string name, GameObject parent, string tag = "victim")
    {
        var swimmer = Trigger<CapsuleCollider>(name, parent, tag);
        swimmer.AddComponent<Animator>();
        swimmer.AddComponent<RescueHuman>();
        return swimmer;
    }

    /// <summary>
    /// The fire's BoxCollider is left solid, unlike the point triggers. Its Flames and Smoke
    /// children carry their own Animators.
    /// </summary>
    static GameObject Fire(GameObject parent)
    {
        var fire = Make("Fire", parent, true, "fire");
        fire.AddComponent<ParticleSystem>();
        fire.AddComponent<BoxCollider>();
        fire.AddComponent<ParicleColliderDetection>();
        Make("Flames", fire).AddComponent<Animator>();
        Make("Smoke", fire).AddComponent<Animator>();
        return fire;
    }

    /// <summary>
    /// Boarding is active from the start. Parking starts hidden and holds the second pick point,
    /// its minimap item and both swimmers. Only with secondTrip is a hidden Return group added,
    /// holding a Harbour tagged finalpickpoint.
    /// </summary>
    static void BoatLevel(GameObject level, bool secondTrip)
    {
        Trigger<BoxCollider>("BoatPoint", Make("Boarding", level), "pickpoint");
        var parking = Make("Parking", level, false);
        Trigger<BoxCollider>("ParkPoint", parking, "pickpoint").AddComponent<bl_MiniMapItem>();
        Swimmer("girl", parking);
        Swimmer("man", parking);
        if (secondTrip)
        {
            Trigger<BoxCollider>("Harbour", Make("Return", level, false), "finalpickpoint");
        }
    }

    /// <summary>
    /// The victim here is a bare trigger tagged firevictim, without RescueHuman. With
    /// withAmbulance, the AmbulanceStop at (20, 0, 5) sits inside the hidden Drop group, and a
    /// hidden Hospital is added.
    /// </summary>
    static void FireLevel(GameObject level, bool withAmbulance)
    {
        var stage = Make("Stage", level);
        Fire(stage);
        var victim = Trigger<CapsuleCollider>("victim", stage, "firevictim");
        victim.AddComponent<Animator>();
        var drop = Make("Drop", level, false);
        Trigger<BoxCollider>("DropPoint", drop, "pickpoint");
        if (withAmbulance)
        {
            Make("AmbulanceStop", drop, true, "ambtarget").transform.position = new Vector3(20, 0, 5);
            Trigger<BoxCollider>("Hospital", Make("Hospital", level, false), "finalpickpoint");
        }
    }

    static void BuildGamePlay()
    {
        Sound();

        // This object is active and tagged MainCamera, so Camera.main returns its Camera.
        // RCC_Camera starts disabled, leaving vThirdPersonCamera the enabled one.
        var camera = Make("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        var fade = Make("Fade", camera).AddComponent<Image>();
        fade.enabled = false;
        camera.AddComponent<CameraFade>().screenFade = fade;
        camera.AddComponent<vThirdPersonCamera>();
        camera.AddComponent<RCC_Camera>().enabled = false;

        var ui = Make("GamePlayUI").AddComponent<GamePlayUI>();
        var hud = Make("HUD", null, false);
        ui.pauseBtn = Make("PauseButton", hud);
        ui.timer = Make("Timer", null, false);
        var timer = ui.timer.AddComponent<Timer>();
        timer.timerTxt = ui.timer.AddComponent<Text>();
        timer.minutes = 5;
        timer.seconds = 1;
        ui.successPanel = Make("SuccessPanel", null, false);
        ui.failPanel = Make("FailPanel", null, false);
        ui.timesUpPanel = Make("TimesUpPanel", null, false);
        ui.pausePanel = Make("PausePanel", null, false);
        ui.playercarPanel = Make("PlayerCarPanel", null, false);
        ui.playerCharacterPanel = Make("PlayerCharacterPanel");
        ui.objectivPanel = Make("ObjectivePanel");
        ui.rateUsPanel = Make("RateUsPanel", null, false);
        ui.vehiclePanel = Make("VehiclePanel", null, false);
        ui.characterPanel = Make("CharacterPanel");
        ui.mc = Make("MobileControls");
        ui.infoscreen = Make("InfoScreen", null, false);
        ui.su = Make("SwimUp");
        ui.su.AddComponent<SwimmingUpDown>();
        ui.sd = Make("SwimDown");
        ui.sd.AddComponent<SwimmingUpDown>();
        ui.fireExting = Make("ExtinguisherButton", null, false);
        var extinguisher = ui.fireExting.AddComponent<FireExtinguisher>();
        extinguisher.waterSpraySound = Make("SpraySound", null, false);
        extinguisher.waterSprayEmitter = Make("Spray", null, false);

        var manager = Make("GamePlaymanager").AddComponent<GamePlaymanager>();
        manager.camera = camera;
        var lifeguard = Player("beachboy");
        // CarryPoint sits 1.5 above the lifeguard's origin and HoldPoint 1 ahead of it. Both use
        // local coordinates, so they move with the character.
        manager.bcpos = Make("CarryPoint", lifeguard);
        manager.bcpos.transform.localPosition = new Vector3(0, 1.5f, 0);
        manager.hbpos = Make("HoldPoint", lifeguard);
        manager.hbpos.transform.localPosition = new Vector3(0, 0, 1);
        manager.victimGirl = Make("Girl", lifeguard, false);
        manager.victimGirl.AddComponent<Animator>();
        manager.victimMan = Make("Man", lifeguard, false);
        manager.victimMan.AddComponent<Animator>();

        var fireman = Player("fireman");
        manager.feCarrying = Make("CarriedExtinguisher", fireman);
        // This builds the chain fireman/Hips/Spine/Chest/RightHand, so the hidden spraying
        // extinguisher ends up four levels down, under the hand.
        var bone = fireman;
        foreach (var name in new[] { "Hips", "Spine", "Chest", "RightHand" })
        {
            bone = Make(name, bone);
        }
        manager.feAction = Make("SprayingExtinguisher", bone, false);

        var boat = Player("boat");
        // The Player tag from Player() is replaced with playercar, and the boat's Rigidbody is
        // made kinematic.
        boat.tag = "playercar";
        boat.GetComponent<Rigidbody>().isKinematic = true;
        boat.AddComponent<RCC_CarControllerV3>();
        var wakes = boat.AddComponent<BaotWakes>();
        wakes.spawnpos = Make("WakePoint", boat);
        // The ring sits under a hidden Prefabs root, so it is never active in the hierarchy.
        wakes.waterRingEffect = Make("WaterRing", Make("Prefabs", null, false));
        boat.AddComponent<BoatSiderCollider>().sideColliders = Make("SideWalls", boat);
        manager.boatDriver = Make("BoatDriver", boat, false);
        manager.boatpickpoint = Trigger<BoxCollider>("BoatPickPoint", boat, "pickpoint", false);
        manager.boatfvp = Make("GirlSeat", boat);
        manager.boatsvp = Make("ManSeat", boat);

        var ambulance = Player("ambulance");
        ambulance.tag = "playercar";
        ambulance.AddComponent<RCC_CarControllerV3>();
        // Engine only starts and updates enabled behaviours, so the ambulance's ActivityManager
        // stays idle until it is enabled.
        ambulance.GetComponent<ActivityManager>().enabled = false;
        // Program takes players[0] as the lifeguard, who is also the starting character and the
        // minimap target.
        manager.players = new[] { lifeguard, fireman, boat, ambulance };
        manager.character = lifeguard;

        manager.target = Make("MiniMap");
        manager.target.AddComponent<bl_MiniMap>().m_Target = lifeguard;
        manager.minimapTarget = lifeguard;
        manager.beachwall = Make("BeachWall", null, false);
        manager.jstick = Make("Joystick");
        manager.arrowtext = Make("ArrowText", null, false);
        manager.arrowtext.AddComponent<CameraFacing>();
        manager.waterCollider = Make("Water", null, true, "Water").AddComponent<BoxCollider>();
        manager.waterCollider.isTrigger = true;

        var arrow = Make("Arrow");
        arrow.AddComponent<LookingTarget>();
        Make("ArrowHead", arrow).AddComponent<ArrowPointing>();

        var levelsManager = Make("LevelsManager").AddComponent<LevelsManager>();
        levelsManager.levels = new GameObject[10];
        levelsManager.characterSpawnPoint = new GameObject[10];
        // This makes ten hidden roots, Level1 to Level10, each with an active spawn point at x =
        // i, z = -10. For example, Spawn3 is at (2, 0, -10).
        for (int i = 0; i < 10; i++)
        {
            levelsManager.levels[i] = Make("Level" + (i + 1), null, false);
            levelsManager.characterSpawnPoint[i] = Make("Spawn" + (i + 1));
            levelsManager.characterSpawnPoint[i].transform.position = new Vector3(i, 0, -10);
        }
        // The child order is ShorePoint (hidden), then ExitWater with a hidden Marker, then girl.
        // Program picks children 2 and 0 by this order.
        var beach = Make("Stage", levelsManager.levels[0]);
        Trigger<BoxCollider>("ShorePoint", beach, "pickpoint", false);
        Make("Marker", Trigger<BoxCollider>("ExitWater", beach, "ExitWater"), false);
        Swimmer("girl", beach);
        // Array indices are one less than the level names. So 1 is Level2 (one boat trip), 2 is
        // Level3 (fire), 3 is Level4 (boat with return), 5 is Level6 (fire with ambulance), and 9
        // is Level10 (boat with return).
        BoatLevel(levelsManager.levels[1], false);
        FireLevel(levelsManager.levels[2], false);
        BoatLevel(levelsManager.levels[3], true);
        FireLevel(levelsManager.levels[5], true);
        // Level5, Level8 and Level9 get two Fire objects each, with no victim or drop point.
        foreach (int i in new[] { 4, 7, 8 })
        {
            Fire(levelsManager.levels[i]);
            Fire(levelsManager.levels[i]);
        }
        // Level7 is a beach rescue like level 1, plus an ambulance stop at (30, 0, 5) and a hidden
        // hospital.
        var shore = Make("Beach", levelsManager.levels[6]);
        Trigger<BoxCollider>("ShorePoint", shore, "pickpoint", false);
        Swimmer("girl", shore);
        Make("AmbulanceStop", shore, true, "ambtarget").transform.position = new Vector3(30, 0, 5);
        Trigger<BoxCollider>("Hospital", Make("Hospital", levelsManager.levels[6], false), "finalpickpoint");
        BoatLevel(levelsManager.levels[9], true);

        var story = Make("Story").AddComponent<UITextTypeWriter>();
        story.txt = Make("StoryText", story.gameObject).AddComponent<Text>();
        story._cam = Enumerable.Range(1, 10).Select(i => Make("IntroCamera" + i)).ToArray();
        // The story's UI is the hidden HUD, the same object that holds GamePlayUI's pause button.
        story.UI = hud;
    }
}
