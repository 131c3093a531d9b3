// The host's part of the engine: loads the first scene, runs the frames at 30 a second, turns typed lines
// into taps, presses and contacts (as Unity's physics would deliver them), and shows the screen's texts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Every command except wait advances one frame of this length, and Time.deltaTime is this
    /// value times Time.timeScale.
    /// </summary>
    public const float FrameSeconds = 1f / 30;
    /// <summary>
    /// The Application.quitting handler set in Start turns this on, and both Program's read loop
    /// and Wait stop when it does.
    /// </summary>
    public static bool Quit { get; private set; }

    /// <summary>
    /// A contact pairs a mover with the collider it touches. It lasts until a leave command ends it
    /// or until either side goes away, and each frame hands it a Stay message.
    /// </summary>
    sealed class Contact
    {
        public GameObject who;
        public Collider2D with;
        /// <summary>
        /// The collider's name alone decides the message kind in Deliver, so two colliders with the
        /// same name behave alike.
        /// </summary>
        public bool Solid => Scenes.Solids.Contains(with.name);
    }

    /// <summary>
    /// An image tinted plain opaque white prints no colour. The comparison is made on the formatted
    /// text, which has three decimals a channel.
    /// </summary>
    static readonly string White = new Color(1, 1, 1, 1).ToString();
    static readonly List<Contact> contacts = new List<Contact>();
    /// <summary>
    /// These hold the audio source last reported and how many of its played clips were already
    /// printed, so that each clip is named once.
    /// </summary>
    static AudioSource heardFrom;
    static int heard;

    /// <summary>
    /// The build list must be set and sceneLoaded subscribed before LoadScene(0), because the load
    /// runs at once and builds the scene through OnSceneLoaded.
    /// </summary>
    public static void Start()
    {
        Quit = false;
        contacts.Clear();
        heardFrom = null;
        Engine.SetBuildList(Scenes.BuildList);
        SceneManager.sceneLoaded += OnSceneLoaded;
        Application.quitting += () => Quit = true;
        SceneManager.LoadScene(0);
    }

    // The runners stand on the ground when a level starts.
    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Contacts from the old scene refer to objects that were just destroyed.
        contacts.Clear();
        Scenes.Build(scene, mode);
        var ground = GameObject.Find("Ground");
        if (!ground) return;
        // No Enter message is sent for these contacts, so the runners get only Stay messages,
        // starting with the next frame.
        foreach (var runner in new[] { "PlayerBlue", "PlayerRed" })
            contacts.Add(new Contact { who = GameObject.Find(runner), with = ground.GetComponent<Collider2D>() });
    }

    /// <summary>
    /// The first word picks the command, the second is the name (empty when missing), and a third
    /// names the mover for touch and leave. For example, "touch Ladder PlayerRed" calls
    /// Touch("Ladder", "PlayerRed", true). An empty line gives a null command and so the
    /// unknown-command message.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var name = words.Length > 1 ? words[1] : "";
        string said;
        switch (words.FirstOrDefault())
        {
            case "tap": said = Tap(name); break;
            case "press": said = Pointer(name, true); break;
            case "release": said = Pointer(name, false); break;
            case "touch": said = Touch(name, words.Length > 2 ? words[2] : null, true); break;
            case "leave": said = Touch(name, words.Length > 2 ? words[2] : null, false); break;
            case "wait": said = Wait(name); break;
            case "key": said = Key(name); break;
            default: said = "unknown command: " + line + "\n"; break;
        }
        // Every other command, including failed and unknown ones, runs one frame, so its effect
        // shows in the screen text that follows.
        if (words.FirstOrDefault() != "wait") Frame();
        return said + Screen();
    }

    static void Frame()
    {
        // A contact ends silently, with no Exit message, when its mover goes inactive or its
        // collider is destroyed, disabled or hidden.
        contacts.RemoveAll(c => !c.who.activeInHierarchy || !c.with || !c.with.enabled || !c.with.gameObject.activeInHierarchy);
        // Stay messages are sent before the engine's Update. Looping over a copy means a handler
        // that loads a scene, which clears the list, cannot break the loop.
        foreach (var contact in contacts.ToArray()) Deliver(contact, "Stay");
        Engine.Frame(FrameSeconds);
    }

    static string Wait(string seconds)
    {
        // Parsing uses the invariant culture, so "0.5" reads the same everywhere. Text that is not
        // a number runs no frame at all.
        if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out var time)) return "wait takes seconds\n";
        // The frame count is rounded: wait 1 runs 30 frames, wait 0.5 runs 15, and zero or
        // negative seconds run none.
        for (int i = 0; i < Math.Round(time / FrameSeconds) && !Quit; i++) Frame();
        return "";
    }

    static string Key(string name)
    {
        // The name must match a KeyCode member exactly. The key is queued and counts as down
        // during the frame that Do runs next.
        if (!Enum.TryParse<KeyCode>(name, out var key)) return "unknown key: " + name + "\n";
        Engine.PressKey(key);
        return "";
    }

    static string Tap(string name)
    {
        // Find sees only active objects, and onClick is invoked directly, with no pointer events.
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (!button || !button.enabled) return "no button " + name + " on screen\n";
        button.onClick.Invoke();
        return "";
    }

    static string Pointer(string name, bool down)
    {
        var target = GameObject.Find(name);
        // Down and up events go to every handler in the target's active subtree, the target
        // included, each with a new empty PointerEventData.
        if (!target || !target.GetComponent<ButtonHeld>()) return "no held button " + name + " on screen\n";
        if (down) foreach (var handler in target.transform.GetComponentsInChildren<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
        else foreach (var handler in target.transform.GetComponentsInChildren<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
        return "";
    }

    // touch NAME [WHO]: WHO (the current runner when left out) meets NAME; leave NAME [WHO] ends it.
    static string Touch(string name, string whoName, bool enter)
    {
        // Without a mover name, the current runner of the first active GameUI is used.
        var who = whoName != null ? GameObject.Find(whoName) : UnityEngine.Object.FindObjectOfType<GameUI>()?.curPlayer?.gameObject;
        if (!who) return "no " + (whoName ?? "runner") + " on screen\n";
        // A contact is identified by its mover and the collider's name, so touching the same name
        // twice is refused.
        var contact = contacts.FirstOrDefault(c => c.who == who && c.with.name == name);
        if (!enter)
        {
            if (contact == null) return who.name + " is not touching " + name + "\n";
            // The contact is removed before Exit is sent, so no Stay message follows it.
            contacts.Remove(contact);
            Deliver(contact, "Exit");
            return "";
        }
        if (contact != null) return who.name + " is touching " + name + " already\n";
        var with = GameObject.Find(name)?.GetComponent<Collider2D>();
        if (!with || !with.enabled) return "no " + name + " on screen\n";
        contact = new Contact { who = who, with = with };
        contacts.Add(contact);
        // Enter is sent at once, and the frame that Do runs next delivers the first Stay.
        Deliver(contact, "Enter");
        return "";
    }

    // A solid gives a collision with one contact point under the mover, anything else a trigger.
    static void Deliver(Contact contact, string phase)
    {
        // Trigger messages carry the Collider2D itself and go to every behaviour on the mover.
        if (!contact.Solid)
        {
            contact.who.SendMessage("OnTrigger" + phase + "2D", contact.with);
            return;
        }
        // The single contact point lies half a unit below the mover, so a runner at (2, 3) gets
        // the point (2, 2.5).
        var position = contact.who.transform.position;
        contact.who.SendMessage("OnCollision" + phase + "2D", new Collision2D(contact.with, new ContactPoint2D(new Vector2(position.x, position.y - 0.5f))));
    }

    // The scene's name, then what the canvas shows: [buttons], texts, images with their sprite or colour.
    public static string Screen()
    {
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        var canvas = GameObject.Find("Canvas");
        if (canvas)
        {
            // Skip(1) drops the canvas itself. Only active descendants are listed, in depth-first
            // order.
            foreach (var shown in canvas.transform.GetComponentsInChildren<Transform>().Skip(1))
            {
                var text = shown.GetComponent<Text>();
                var image = shown.GetComponent<Image>();
                // An override sprite wins over the sprite, and with neither, a non-white colour is
                // shown. For example, an unsprited red image shows <RGBA(1.000, 0.000, 0.000,
                // 1.000)>.
                var look = !image ? "" : image.overrideSprite?.name ?? image.sprite?.name ?? (image.color.ToString() == White ? "" : image.color.ToString());
                look = look == "" ? "" : "<" + look + ">";
                // A button prints as [name<look>] even when it also holds a text.
                if (shown.GetComponent<Button>()) screen.Append("[" + shown.name + look + "] ");
                else if (text) screen.Append(shown.name + "=\"" + text.text + "\" ");
                else if (image) screen.Append(shown.name + look + " ");
            }
            screen.Append('\n');
        }
        var ui = UnityEngine.Object.FindObjectOfType<GameUI>();
        // Casting the position to Vector2 prints it with two decimals, as in "runner PlayerBlue at
        // (1.00, -2.50) velocity (0.00, 0.00)".
        if (ui && ui.curPlayer)
            screen.Append("runner " + ui.curPlayer.name + " at " + (Vector2)ui.curPlayer.transform.position + " velocity " + ui.curPlayer.rigidbody2.velocity + "\n");
        var audio = UnityEngine.Object.FindObjectOfType<AudioSource>();
        // When a different source appears, as after a scene load, counting starts again from its
        // first clip.
        if (audio && audio != heardFrom)
        {
            heardFrom = audio;
            heard = 0;
        }
        // Only clips played since the last screen are named: with 3 played and 1 already heard,
        // the second and third are printed.
        if (audio && audio.played.Count > heard)
            screen.Append("sound " + string.Join(" ", audio.played.Skip(heard).Select(clip => clip.name)) + "\n");
        heard = audio ? audio.played.Count : 0;
        return screen.ToString();
    }
}
