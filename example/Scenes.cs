// The host's part: builds in code what the game's Unity scenes hold, as the scene loader would,
// inspector fields and button bindings included. Art and sound are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Build call fills one freshly loaded scene with the objects the scripts look up, then sets
/// their public fields and click bindings directly. The names and coordinates given here are the
/// ones the host commands and the tests refer to.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// 22 scene names: "Loading", "Main", then "_1" to "_20", since Enumerable.Range(1, 20) yields
    /// 1 through 20.
    /// </summary>
    public static readonly string[] BuildList = new[] { "Loading", "Main" }.Concat(Enumerable.Range(1, 20).Select(n => "_" + n)).ToArray();

    // Names of the solid colliders: a contact with one of them is a collision, with any other a trigger.
    public static readonly string[] Solids = { "Ground", "LadderStep", "Plate3", "Box", "PlayerBlue", "PlayerRed" };

    /// <summary>
    /// Entry 0 is empty. JobTests expects level 1 to show entry 1.
    /// </summary>
    static readonly string[] Hints =
    {
        "",
        "Swap to move the other runner",
        "Each runner takes its own diamonds",
        "Green diamonds count for both",
        "Red hazards kill the blue runner",
        "Blue hazards kill the red runner",
        "Stand on a plate to switch its prop",
        "Transporters send you to the other end",
        "A fan lifts you up",
        "Ladders carry you while open",
        "Be quick for three stars",
    };

    /// <summary>
    /// Picks the builder by scene name. Any other name is read as a level number after its
    /// underscore, so "_7" builds level 7. A name with no underscore throws on the index, and a
    /// non-numeric tail throws in int.Parse.
    /// </summary>
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Loading") BuildLoading();
        else if (scene.name == "Main") BuildMain();
        else BuildLevel(int.Parse(scene.name.Split('_')[1]));
    }

    static void BuildLoading()
    {
        // With a delay of 2, Job01 still sees Loading at 1.9 s and Main at 2.1 s, which is why the
        // tests wait 2.1.
        var load = Make("Loading").AddComponent<OnScenceLoad>();
        load.s = "Main";
        load.delay = 2;
    }

    static void BuildMain()
    {
        Make("DataManager").AddComponent<DataManager>();
        var soundObject = Make("SoundManager");
        soundObject.AddComponent<AudioSource>();
        var sound = soundObject.AddComponent<SoundManager>();
        // One blank clip per SoundType, in enum order and named after its member, so the names the
        // AudioSource records ("CLICK", "DIAMOND") are the enum names.
        sound.audioClips = Enum.GetNames(typeof(SoundType)).Select(Blank<AudioClip>).ToArray();
        // Index 0 means sound on and index 1 sound off. Job03 expects the Mute image to show
        // "SoundOff" after muting.
        sound.MusicButton = new[] { Blank<Sprite>("SoundOn"), Blank<Sprite>("SoundOff") };
        var sdk = Make("SDKManager").AddComponent<SDKManager>();
        sdk.m_SDKType = SDKType.NORMAL;
        SetField(sdk, "UpdateToQuit", true);
        SetField(sdk, "UpdateShowBannerTime", 30f);

        var canvas = MakeCanvas();
        var main = canvas.gameObject.AddComponent<MainScence>();
        main.startGame = MakeButton("Start", canvas);
        main.audioMute = MakeButton("Mute", canvas);
        // Job03 reads this Image's sprite to tell whether sound is muted.
        main.audioMute.gameObject.AddComponent<Image>();
        main.clickLife = MakeButton("Life", canvas);
        main.lifetext = MakeText("LifeText", canvas);
        main.LifeShop = MakeLifeShop(canvas);

        var select = Make("LevelSelect", canvas).AddComponent<PopLevelSlect>();
        select.StarSprites = StarSprites();
        select.leftBtn = MakeButton("Left", select.transform, select.OnClickLeft);
        select.rightBtn = MakeButton("Right", select.transform, select.OnClickRight);
        MakeButton("Close", select.transform, select.popHide);
        select.levelGrid = Make("Grid", select.transform).transform;
        // Only ten items are built. Job04 shows the second page reusing them for levels 11 to 20,
        // with the tenth reading "20".
        for (int i = 1; i <= 10; i++)
        {
            var item = MakeButton("Level" + i, select.levelGrid);
            // The child order Number, Lock, Star is fixed here, and Job04 reads these children as
            // GetChild(0), (1) and (2).
            MakeText("Number", item.transform);
            Make("Lock", item.transform).AddComponent<Image>();
            Make("Star", item.transform).AddComponent<Image>();
            item.gameObject.AddComponent<LevelItem>();
        }
        main.LevelSelect = select.gameObject;
        // Every button except the level items gets a CLICK sound, including the ones inside
        // LevelSelect and LifeShop.
        foreach (var button in canvas.GetComponentsInChildren<Button>().Where(b => !b.GetComponent<LevelItem>()))
            button.gameObject.AddComponent<ButtonSound>().soundType = SoundType.CLICK;
        // The two popups are hidden only after the loop above. Unity's GetComponentsInChildren()
        // skips inactive objects by default, so hiding them earlier would leave their buttons
        // without a sound.
        main.LifeShop.SetActive(false);
        main.LevelSelect.SetActive(false);
    }

    static void BuildLevel(int level)
    {
        var map = Make("Map_" + level).transform;
        // Blue starts at x -2 and red at x 2. Each runner's tag is its own name, and both names
        // are listed in Solids.
        Runner("PlayerBlue", PlayerType.BLUE, -2, map);
        Runner("PlayerRed", PlayerType.RED, 2, map);
        WithCollider("Ground", map, 0, -0.5f);
        // Diamonds and doors sit on their runner's side, red at positive x and blue at negative x,
        // with green between them and higher up. The run doors share the doors' spots but have no
        // collider, only an Animator.
        WithCollider("DiamondRed", map, 1, 1, "DioRed");
        WithCollider("DiamondBlue", map, -1, 1, "DioBlue");
        WithCollider("DiamondGreen", map, 0, 2, "DioGreen");
        WithCollider("DoorRed", map, 5, 0, "VicRed").gameObject.AddComponent<Animator>();
        WithCollider("DoorBlue", map, -5, 0, "VicBlue").gameObject.AddComponent<Animator>();
        Make("DoorRedRun", map, 5, 0, "VicRedRun").AddComponent<Animator>();
        Make("DoorBlueRun", map, -5, 0, "VicBlueRun").AddComponent<Animator>();
        WithCollider("Death", map, 0, -3, "Death");
        // RuleTests shows each coloured hazard killing only the runner of the other colour. Each
        // hazard sits on that runner's side: DeathRed at x -3, DeathBlue at x 3.
        WithCollider("DeathRed", map, -3, 0, "DeathRed");
        WithCollider("DeathBlue", map, 3, 0, "DeathBlue");

        var transport = Make("Transport", map, 0, 4).AddComponent<PropsTransport>();
        transport.curType = PropsType.TRANSPORT;
        // Ends 1 to 4 get x -4, 4, -4, 4 and y 4, 4, 7, 7. Each end sends a runner one unit inside
        // the opposite end of its row: end 1 at (-4, 4) lands on Pos2 at (3, 4), and end 4 at (4,
        // 7) lands on Pos3 at (-3, 7).
        for (int end = 1; end <= 4; end++) WithCollider(end.ToString(), transport.transform, end % 2 == 1 ? -4 : 4, end <= 2 ? 4 : 7);
        transport.pos1 = Make("Pos1", transport.transform, -3, 4).transform;
        transport.pos2 = Make("Pos2", transport.transform, 3, 4).transform;
        transport.pos3 = Make("Pos3", transport.transform, -3, 7).transform;
        transport.pos4 = Make("Pos4", transport.transform, 3, 7).transform;
        transport.obj1 = Make("Portal1", transport.transform, -4, 4);
        transport.obj2 = Make("Portal2", transport.transform, 4, 4);

        var fan = Make("Fan", map, -7, 0).AddComponent<PropsAirFan>();
        fan.curType = PropsType.AIR_FUN;
        fan.gameObject.AddComponent<Animator>();
        WithCollider("FanWind", fan.transform, -7, 1);

        var ladder = Make("Ladder", map, 7, 0).AddComponent<PropsLadder>();
        ladder.smooth = 1;
        ladder.startPos = Make("LadderStart", ladder.transform, 7, 0).transform;
        ladder.endPos = Make("LadderEnd", ladder.transform, 7, 4).transform;
        // The step starts at LadderStart (7, 0) and is solid because Solids lists it. Job13 sees
        // it rise with the runner and then return to (7, 0).
        ladder.curObj = WithCollider("LadderStep", ladder.transform, 7, 0, "Ladder").transform;

        var lamp = Make("Lamp", map, 0, 8).AddComponent<PropsLamp>();
        lamp.spriteRenderer = Make("LampLight", lamp.transform, 0, 8).AddComponent<SpriteRenderer>();
        lamp.collider2 = WithCollider("LampBlock", lamp.transform, 0, 8);
        // Light and block start inactive, and Job13 shows Plate1 turning them on.
        lamp.spriteRenderer.gameObject.SetActive(false);
        lamp.collider2.gameObject.SetActive(false);

        // The box has its own Rigidbody2D. RuleTests expects a transporter to move it to (3, 4)
        // with a velocity of (-3, 0).
        var box = WithCollider("Box", map, -6, 0).gameObject;
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<PropsBox>().curType = PropsType.Box;

        // Each plate drives one prop through its own field. Only Open3 counts down, and RuleTests
        // shows that keeping the fan on for about ten seconds after the runner leaves.
        var open1 = Plate<PropsOpen1>("Open1", map, -1, PropOpenBase.PropsOpenType.LUMP);
        open1.propsLamp = lamp;
        var open2 = Plate<PropsOpen2>("Open2", map, 1, PropOpenBase.PropsOpenType.LADDER);
        open2.propsLadder = ladder;
        var open3 = Plate<PropsOpen3>("Open3", map, 3, PropOpenBase.PropsOpenType.AIR_FUN);
        open3.propsAirFan = fan;
        open3.isCountDown = true;

        var canvas = MakeCanvas();
        Make("BackGround", canvas, 0, 0, "BackGround").AddComponent<Image>();
        var uiObject = Make("GameUI", canvas);
        var ui = uiObject.AddComponent<GameUI>();
        // GameUI, LevelStar and Revive share one object, so the tests reach LevelStar as
        // UI.GetComponent<LevelStar>().
        var star = uiObject.AddComponent<LevelStar>();
        var revive = uiObject.AddComponent<Revive>();
        ui.details = Hints;
        ui.levelDetail = MakeText("Hint", canvas);
        ui.taskRed = MakeText("TaskRed", Make("RedTask", canvas).transform);
        ui.taskBlue = MakeText("TaskBlue", Make("BlueTask", canvas).transform);
        ui.taskGreen = MakeText("TaskGreen", Make("GreenTask", canvas).transform);
        star.curText = MakeText("Time", canvas);
        star.sprites = StarSprites();
        MakeButton("PauseButton", canvas, ui.Pausem);
        var swap = MakeButton("Swap", canvas, ui.Swap);
        ui.SwapImage = swap.gameObject.AddComponent<Image>();
        // Index 0 is for blue and index 1 for red. Job08 expects "SwapRed" after swapping to the
        // red runner.
        ui.SwapSprites = new[] { Blank<Sprite>("SwapBlue"), Blank<Sprite>("SwapRed") };
        ui.SkipButton = MakeButton("Skip", canvas, ui.NextByAd).gameObject;
        // Releasing Left or Right calls RestCurPlayerToIdle through PointerUpTrigger, while Jump
        // gets no release action.
        ui.leftHeld = Held("Left", canvas, ui.RestCurPlayerToIdle);
        ui.rightHeld = Held("Right", canvas, ui.RestCurPlayerToIdle);
        ui.jumpHeld = Held("Jump", canvas);

        var tips = canvas.gameObject.AddComponent<ShowTips>();
        tips.canvas = canvas.GetComponent<Canvas>();
        // The Tip template sits under Prefabs, which is deactivated once its text child exists.
        // Job14 expects a shown tip to be gone after 0.7 s.
        var prefabs = Make("Prefabs");
        tips.curTips = Make("Tip", prefabs.transform);
        MakeText("TipText", tips.curTips.transform);
        prefabs.SetActive(false);
        MakeButton("Tips", canvas, () => tips.ShowMessage("Swap to move the other runner"));

        ui.Pause = Panel("PausePanel", canvas, ("Resume", ui.UnPausem), ("Home", ui.Home), ("Replay", ui.Replay));
        ui.Vic = Panel("VicPanel", canvas, ("Next", ui.Next), ("NextFullLife", ui.NextFullLifeByAD), ("Home", ui.Home), ("Replay", ui.Replay));
        star.overText = MakeText("VicTime", ui.Vic.transform);
        star.curStar = Make("Stars", ui.Vic.transform).AddComponent<Image>();
        ui.Lose = Panel("LosePanel", canvas, ("Home", ui.Home), ("Replay", ui.Replay));
        ui.Revive = Panel("RevivePanel", canvas, ("Revive", revive.ReviveByAd), ("GiveUp", revive.GiveUp));
        revive.TimeCount = Make("Spinner", ui.Revive.transform).transform;
        revive.LastCount = MakeText("Countdown", ui.Revive.transform);
        // Child 1 is GiveUp, the second tuple given to Panel; Spinner and Countdown come after it.
        // The button then runs GiveUp and then GiveUpAd, since UnityEvent calls listeners in the
        // order they were added, and Job10 shows it stays hidden until a 4-second wait.
        revive.GiveUpBtn = ui.Revive.transform.GetChild(1).GetComponent<Button>();
        revive.GiveUpBtn.onClick.AddListener(revive.GiveUpAd);
        revive.GiveUpBtn.gameObject.SetActive(false);
        ui.LifeShop = MakeLifeShop(canvas);
        foreach (var panel in new[] { ui.Pause, ui.Vic, ui.Lose, ui.Revive, ui.LifeShop }) panel.SetActive(false);

        var camera = Make("Main Camera");
        // CameraFollow with smooth 2 moves the camera. Job08 sees it pass y 5 a second after the
        // runner is placed at y 10.
        camera.transform.position = new Vector3(0, 1.5f, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().smooth = 2;
    }

    /// <summary>
    /// The position is set after SetParent, so x and y are world coordinates. A child given no
    /// coordinates lands at the world origin rather than on its parent, which is why children near
    /// a prop repeat its coordinates.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.position = new Vector2(x, y);
        return go;
    }

    static T Blank<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static Sprite[] StarSprites() => new[] { Blank<Sprite>("1star"), Blank<Sprite>("2stars"), Blank<Sprite>("3stars") };

    /// <summary>
    /// Reaches private instance fields declared on the runtime type itself. For any other name
    /// GetField returns null, and the SetValue call then throws NullReferenceException.
    /// </summary>
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static Transform MakeCanvas()
    {
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    static Text MakeText(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

    static Button MakeButton(string name, Transform parent, params UnityAction[] onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    static GameObject Panel(string name, Transform parent, params (string name, UnityAction onClick)[] buttons)
    {
        var panel = Make(name, parent);
        foreach (var (buttonName, onClick) in buttons) MakeButton(buttonName, panel.transform, onClick);
        return panel;
    }

    static GameObject MakeLifeShop(Transform parent)
    {
        var shop = Make("LifeShop", parent).AddComponent<PopLifeShop>();
        shop.getlifeByAD = MakeButton("GetLife", shop.transform);
        MakeButton("Close", shop.transform, shop.popHide);
        return shop.gameObject;
    }

    static Collider2D WithCollider(string name, Transform parent, float x, float y, string tag = "Untagged") =>
        Make(name, parent, x, y, tag).AddComponent<Collider2D>();

    /// <summary>
    /// The sprite is child 0. Job08 reads its localScale.x to see facing: -1 while running left, 1
    /// once the runner is idle.
    /// </summary>
    static void Runner(string name, PlayerType type, float x, Transform map)
    {
        var go = Make(name, map, x, 0, name);
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        Make(name + "Sprite", go.transform, x, 0).AddComponent<SpriteRenderer>();
        go.AddComponent<PlayerBase>().playerType = type;
    }

    /// <summary>
    /// name.Substring(4) takes what follows "Open", so Open1 gets the collider Plate1, and a name
    /// shorter than four characters throws. Only Plate3 is listed in Solids, so stepping on Plate3
    /// is a collision while Plate1 and Plate2 are triggers.
    /// </summary>
    static T Plate<T>(string name, Transform map, float x, PropOpenBase.PropsOpenType type) where T : PropOpenBase
    {
        var plate = Make(name, map, x, -0.4f).AddComponent<T>();
        plate.gameObject.AddComponent<Animator>();
        plate.openType = type;
        WithCollider("Plate" + name.Substring(4), plate.transform, x, -0.4f);
        return plate;
    }

    static ButtonHeld Held(string name, Transform parent, params UnityAction[] onRelease)
    {
        var held = Make(name, parent).AddComponent<ButtonHeld>();
        var trigger = held.gameObject.AddComponent<PointerUpTrigger>();
        foreach (var call in onRelease) trigger.onRelease.AddListener(call);
        return held;
    }
}

// What the scene's event trigger does: a method bound to the release of a held button.
public class PointerUpTrigger : MonoBehaviour, IPointerUpHandler
{
    public UnityEvent onRelease = new UnityEvent();
    public void OnPointerUp(PointerEventData eventData) => onRelease.Invoke();
}
