/*
 * Builds the level's scene in code, object by object, and keeps the handles that Host reads and
 * drives: the UI manager, the time label, the rider, its movement and skater, the foot trigger and
 * the ground. Load first has Application.LoadLevel empty the scene and set the loaded level's
 * name, then Build creates every object with Make, which registers it in the scene as it is
 * constructed. Components attached here join PlayerLoop's list in the order they are added and
 * wake on the next frame, so that order matters. Objects made inactive can't be found by name or
 * tag until something activates them.
 */
using ECM.Components;
using ECM.Examples;
using ECM.Helpers;
using RootMotion.Demos;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The level, laid out in code as its scene would be: the managers, the HUD, the rider with its parts
/// and tricks, the trick buttons, and what it meets. The inspector values here are the level's data.
/// </summary>
public class Park
{
    /// <summary>
    /// Host.Loaded compares XPSettings.CurrentLevelToLoad with this name: a match rebuilds the
    /// level, anything else ends the run.
    /// </summary>
    public const string LevelName = "SkatePark";

    public UIManager ui;
    public Text timeLabel;
    /// <summary>
    /// Host sends contact messages to foot and rider, and adds ground to each frame's OnTriggerStay
    /// contacts while movement.isGrounded is true.
    /// </summary>
    public GameObject rider, foot, ground;
    public CharacterMovement movement;
    public NewSkater skater;

    /// <summary>
    /// Empties the scene and lays the level out; it wakes in the next frame.
    /// </summary>
    public static Park Load()
    {
        // This must come before Build: LoadLevel empties the scene, which would take the new
        // objects with it, and it makes loadedLevelName stop being "Loader".
        Application.LoadLevel(LevelName);
        Park park = new Park();
        park.Build();
        return park;
    }

    /// <summary>
    /// Tag and position are set while the object is still active; passing active false hides it
    /// from GameObject.Find and FindGameObjectsWithTag.
    /// </summary>
    static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", bool active = true)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = position;
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name)
    {
        return Make(name).AddComponent<Text>();
    }

    static Trick Trick(string text, int points)
    {
        return new Trick { trickText = text, points = points };
    }

    static Material Paint(string name)
    {
        return new Material { name = name };
    }

    void Build()
    {
        // Created first, so its component is first in PlayerLoop's list.
        Make("GameManager").AddComponent<GameManager>();

        ui = Make("UIManager").AddComponent<UIManager>();
        // Only GameStart starts active, so Host.Screen first lists "panels: GameStart".
        ui.hudPanel = Make("HUD", active: false);
        ui.pausePanel = Make("Pause", active: false);
        ui.gameOverPanel = Make("GameOver", active: false);
        ui.gameStartPanel = Make("GameStart");
        ui.gameOverButtons = Make("GameOverButtons", active: false);
        ui.helpTipsPanel = Make("HelpTips", active: false);
        ui.boardButton = Make("BoardButton");
        ui.infoLabel = Label("UIInfo");
        ui.scoreLabelGameOver = Label("ScoreGameOver");
        ui.cashLabelGameOver = Label("CashGameOver");

        // Host.Screen looks these three up by name on every call; Find returns the first active
        // match, so they must stay active and keep their names.
        Label("Info");
        Label("InfoToo");
        Label("Score New");
        timeLabel = Label("Time");
        timeLabel.gameObject.AddComponent<CountDown>();

        Make("Ragdoll").AddComponent<RagdollUtilityDemo>();

        rider = Make("SkaterNew");
        rider.AddComponent<Rigidbody>();
        movement = rider.AddComponent<CharacterMovement>();
        // The rider starts grounded, so the first frame already sends OnTriggerStay for the
        // ground.
        movement.isGrounded = true;
        EthanPlatformerController controller = rider.AddComponent<EthanPlatformerController>();
        rider.AddComponent<OrientModelToGround>();
        rider.AddComponent<SkaterAnimation>().animator = rider.AddComponent<Animator>();
        rider.AddComponent<SkaterInput>();

        GameObject model = Make("SkaterModel");
        PlayerStats stats = rider.AddComponent<PlayerStats>();
        stats.clothesMesh = model.AddComponent<SkinnedMeshRenderer>();
        stats.rightBoot = Make("RightBoot").AddComponent<MeshRenderer>();
        stats.leftBoot = Make("LeftBoot").AddComponent<MeshRenderer>();
        stats.skinOneMaterial = Paint("SkinOne");
        stats.skinTwoMaterial = Paint("SkinTwo");
        stats.skinThreeMaterial = Paint("SkinThree");
        stats.bootOneMaterial = Paint("BootOne");
        stats.bootTwoMaterial = Paint("BootTwo");
        stats.bootThreeMaterial = Paint("BootThree");

        skater = rider.AddComponent<NewSkater>();
        skater.playerModel = model.transform;
        skater.grindEffect = Make("GrindEffect", active: false);
        skater.ollieTrick = Trick("Ollie", 50);
        skater.halfPipeTrick = Trick("Half Pipe", 100);
        skater.oneEightyTrick = Trick("180", 100);
        skater.frontFlip = Trick("Front Flip", 150);
        skater.backFlip = Trick("Back Flip", 150);
        skater.manualToe = Trick("Manual Toe", 1);
        skater.manualHeel = Trick("Manual", 1);
        skater.staleGrab = Trick("Stale Grab", 2);
        skater.starJump = Trick("Star Jump", 100);
        skater.fly = Trick("Fly", 2);

        // After the rider, so that the HUD shows this frame's score.
        UIHelper uiHelper = rider.AddComponent<UIHelper>();
        uiHelper.balanceSlider = Make("BalanceSlider", active: false);
        uiHelper.slider = uiHelper.balanceSlider.AddComponent<Slider>();
        rider.AddComponent<SkaterCollide>();

        // The on-screen trick buttons, named after the virtual button each one sets.
        string[] groundButtons = { "Ollie", "ManualToe", "ManualHeel" }, airButtons = { "Fly", "StaleGrab", "Star", "FrontFlip", "BackFlip" };
        foreach (string name in groundButtons.Concat(airButtons))
        {
            GameObject button = Make(name);
            // Name matches the object's name, so "hold Ollie 0.5" finds this object and presses
            // the virtual button "Ollie".
            button.AddComponent<ButtonHandler>().Name = name;
            // Host treats a button as hidden when either its Button or its Image is disabled, and
            // it then refuses to press it.
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            // Set to true for the five air buttons and false for the three ground ones.
            button.AddComponent<ButtonsToggle>().airButton = airButtons.Contains(name);
        }

        foot = Make("FootTrigger");
        // Contact passes this collider to whatever the foot touches.
        foot.AddComponent<BoxCollider>().isTrigger = true;
        FootTrigger footTrigger = foot.AddComponent<FootTrigger>();
        footTrigger.tricks = skater;
        footTrigger.controller = controller;

        ground = Make("Ground", new Vector3(0, -1, 0));
        // Contact sends other.GetComponent<Collider>(), so without this collider the ground
        // contacts would carry null.
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        // Both objects share a name and tag: FindGameObjectsWithTag("SP") returns them in creation
        // order, the one at x -20 first, and Find("SP") returns only that one.
        Make("SP", new Vector3(-20, 0, 0), "SP");
        Make("SP", new Vector3(30, 0, 0), "SP");

        GameObject coin = Make("Coin", new Vector3(5, 0, 5));
        coin.AddComponent<MeshRenderer>();
        coin.AddComponent<BoxCollider>().isTrigger = true;
        coin.AddComponent<CoinCollected>().effect = Make("CoinEffect", active: false);

        GameObject board = Make("Collectable", new Vector3(10, 0, 5), "Collectable");
        board.AddComponent<BoxCollider>().isTrigger = true;
        Collectable collectable = board.AddComponent<Collectable>();
        collectable.nameOfProp = "golden boards";
        collectable.points = 500;
        collectable.hitSoundToPlay = "Collect";
        collectable.effect = Make("CollectableEffect", active: false);

        // The rail is tagged "Slider" and is solid; the Death volume below the ground is a
        // trigger.
        Make("Rail", new Vector3(0, 0, 10), "Slider").AddComponent<BoxCollider>().size = new Vector3(1, 1, 10);
        Make("Death", new Vector3(0, -5, 0), "Death").AddComponent<BoxCollider>().isTrigger = true;
    }
}
