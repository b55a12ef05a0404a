// The level, the scene in code: what Unity's scene file would hold. Serialized fields are set by reflection,
// as the scene loader does. Positions are in units; the ground's top is at y = 0, the cat starts at x = 0.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code and wires every component's fields by name through reflection,
/// including private fields. It clears the engine, then lays out the ground and ledge, the cat with
/// its controller and sounds, and the camera. It then places the puzzle pieces to the right and
/// left of the start. Obj places an object, and Box and Show give it a collider and a sprite.
/// Window makes the object an auto-closing window whose opening fires the given calls, and Add
/// attaches a component, then fills its fields from name and value pairs through Set. Objects
/// passed to Engine.Prefab leave the scene and serve only as templates for copies.
/// </summary>
public static class Level {
    public static void Load() {
        // Clearing first keeps a reload from doubling the scene, and it also drops pending timers,
        // the log and the held keys.
        Engine.Clear();
        // The ground is 80 wide centred at x = 10, so it spans x from -30 to 50; it is 1 high
        // centred at -0.5, so its top is y = 0. Layer 8 is the bit that groundLayer (1 << 8 = 256)
        // selects below.
        Box(Obj("Ground", 10, -0.5f), 80, 1).gameObject.layer = 8;
        // The ledge spans x from -10 to -6 and y from 0 to 1, so the pot placed later at y = 1.25
        // with height 0.5 rests on its top.
        Box(Obj("Ledge", -8, 0.5f), 4, 1).gameObject.layer = 8;

        // With the default 1 by 1 collider, a centre at y = 0.5 puts the cat's feet on the
        // ground's top.
        var cat = Obj("Cat", 0, 0.5f, "Player");
        Add<BoxCollider2D>(cat, "sharedMaterial", new PhysicsMaterial2D());
        Add<Rigidbody2D>(cat);
        // The trigger box below is 1.5 wide, larger than the cat's 1 by 1 box.
        var meow = Engine.Prefab(Obj("Meow", 0, 0, "Meow"));
        Box(meow, 1.5f, 1.5f, true);
        var sounder = Engine.Prefab(Obj("Sounder", 0, 0));
        Add<AudioSource>(sounder);
        // The child keeps a local offset of (0, 0), so it sits at the cat's position.
        var speedEffect = Child(cat, "speedEffect");
        speedEffect.active = false;
        var controller = Add<Controller2D>(cat, "groundLayer", (LayerMask)(1 << 8));
        // Each name must match a Controller2D field exactly, because Set looks it up by name; a
        // name that matches no field makes the load throw.
        foreach (var anim in new[] { "walkAnim", "jumpAnim", "downAnime", "fallAnim", "stopWalkingAnim", "idleAnim", "jumpEnd" }) {
            Set(controller, anim, Child(cat, anim));
        }
        // Controller2D and CatController refer to each other, so the CatController is created with
        // controller2D set and is then stored back on the controller. The clips keep the order of
        // the space-separated names.
        Set(controller, "catController", Add<CatController>(cat, "controller2D", controller, "meowKey", KeyCode.M,
            "meowObj", meow, "sounder", sounder, "speedEffect", speedEffect,
            "cornerUpOffset", new Vector2(0.55f, 0.4f), "cornerDownOffset", new Vector2(0.55f, -0.4f),
            "sounds", "bell1 bell2 bell3 bell4 bell5 bird jump sound7 land meow sound10 close open break pickup"
                .Split(' ').Select(name => new AudioClip { name = name }).ToList()));

        var camera = Obj("Camera", 0, 0.5f);
        Add<CamFollow>(camera, "target", cat.transform);

        // Right of the start: the windows, the couple, the bells and the exit.
        Window(Obj("Window", 2, 1));
        var pie = Engine.Prefab(Obj("Pie", 0, 0, "Pie"));
        Box(pie, 0.5f, 0.5f, true);
        Show(pie, "pie");
        var pieWindow = Window(Obj("PieWindow", 4.5f, 1));
        pieWindow.isPieable = true;
        Set(pieWindow, "pie", pie);
        var visitor = Engine.Prefab(Obj("Visitor", 0, 0));
        Show(visitor, "visitor");
        var spawner = Obj("CWindow", 7, 1);
        // CWindow is added before Window, so its Spawn can be passed as the window's opening call.
        Window(spawner, Add<CWindow>(spawner, "toSpawn", visitor).Spawn);

        var love = Obj("Love", 13, 0.25f, "Love");
        Box(love, 0.5f, 0.5f);
        Show(love, "heart");
        love.active = false;
        var man = Engine.Prefab(Obj("Man", 0, 0));
        Show(man, "man");
        var woman = Engine.Prefab(Obj("Woman", 0, 0));
        Show(woman, "woman");
        // Both couple windows are created after the Couple and are handed back to it as door1 and
        // door2, and opening either one calls CheckWindows.
        var couple = Add<Couple>(Obj("Couple", 10, 2), "LoveObj", love, "hepMan", man, "hepWoman", woman);
        Set(couple, "door1", Window(Obj("CoupleWindow1", 9.5f, 1), couple.CheckWindows));
        Set(couple, "door2", Window(Obj("CoupleWindow2", 10.5f, 1), couple.CheckWindows));

        var goldenBell = Obj("GoldenBell", 28.5f, 0.25f, "Bell");
        Box(goldenBell, 0.5f, 0.5f);
        Show(goldenBell, "golden-bell");
        goldenBell.active = false;
        // Bell n stands at x = 13.5 + 2.5n, so bell 1 is at 16 and bell 5 at 26, left of the
        // golden bell at 28.5, which starts inactive.
        Add<BellsManager>(Obj("BellsManager", 0, 0), "goldenBell", goldenBell, "code", new[] { 1, 3, 5, 2, 4 });
        for (int code = 1; code <= 5; code++) {
            var bell = Obj("Bell" + code, 13.5f + 2.5f * code, 1);
            Box(bell, 0.5f, 0.5f, true);
            Show(bell, "bell");
            Add<Bell>(bell, "code", code);
        }
        var fader = Child(camera, "Fader");
        var fade = Add<FadeIn>(fader);
        var black = Add<SpriteRenderer>(fader, "sprite", new Sprite { name = "black" }, "color", new Color(0, 0, 0, 0));
        // The fade sprite starts black with alpha 0. Opening this window calls Fadein with that
        // sprite, and bellLock is set on the Window that is returned.
        Window(Obj("ExitWindow", 31, 1), () => fade.Fadein(black)).bellLock = true;

        // Further right: the stranger's chat, and the wheel that the arrow keys spin.
        var nextButton = Obj("NextButton", 35, 3);
        nextButton.active = false;
        Add<ChatManager>(Obj("ChatManager", 0, 0), "nextButton", Add<Button>(nextButton));
        var line = Engine.Prefab(Obj("Line", 0, 0));
        Add<Text>(line);
        var stranger = Obj("Stranger", 35, 1);
        Box(stranger, 3, 2, true);
        Add<Animator>(stranger);
        var chat = Add<Chat>(stranger, "text", line, "textHolder", Obj("TextHolder", 35, 2.5f).transform);
        // The second event makes two calls in order: first the Print, then chat.first.
        Set(chat, "events", new List<Button.ButtonClickedEvent> {
            Calls<Button.ButtonClickedEvent>(() => chat.Print("Hello, cat.")),
            Calls<Button.ButtonClickedEvent>(() => chat.Print("Meow at that window."), chat.first),
            Calls<Button.ButtonClickedEvent>(chat.sec)
        });
        var wheel = Obj("Wheel", 40, 1);
        Add<Rigidbody>(wheel);
        Add<ExampleWheelController>(wheel, "acceleration", 50f, "motionVectorRenderer", Add<Renderer>(wheel, "material", new Material()));

        // Left of the start: the bird, the vase door, and the pot on the ledge above its trap.
        var bird = Obj("Bird", -2, 1);
        Box(bird, 0.5f, 0.5f, true);
        Add<Animator>(bird);
        Add<Bird>(bird);
        var vaseman = Engine.Prefab(Obj("Vaseman", -4, 2.25f));
        Add<Animator>(vaseman);
        Show(vaseman, "vaseman");
        var vaseDoor = Obj("VaseDoor", -4, 1);
        // The same door is both VaseDoor's spawner and the teleporter's door; the target (0, 0.5)
        // is the cat's start.
        var door = Window(vaseDoor, Add<VaseDoor>(vaseDoor, "vaseman", vaseman).Spawn);
        Add<DoorTeleporter>(vaseDoor, "myDoor", door, "teleportTo", new Vector2(0, 0.5f));
        var pot = Obj("Pot", -9.5f, 1.25f, "Pot");
        Box(pot, 0.5f, 0.5f);
        Add<Rigidbody2D>(pot);
        Show(pot, "pot");
        var broken = Obj("Broken", -11, 0.1f);
        broken.active = false;
        // The trap spans x from -12 to -10 and y from 0 to 0.9, a trigger on the ground just left
        // of the ledge. Box returns the collider, so .gameObject is needed to get the object back.
        Add<BrakeThePot>(Box(Obj("PotTrap", -11, 0.45f), 2, 0.9f, true).gameObject, "brokenPot", new Sprite { name = "pot-broken" },
            "door", door, "toDisAble", Obj("ToDisable", -9.5f, 2), "broken", broken);
    }

    /// <summary>
    /// Makes the object a window that auto-closes, with the calls its opening makes.
    /// </summary>
    static Window Window(GameObject go, params UnityAction[] onOpen) {
        // A 1 by 1 trigger, so the window stops nothing that passes through it.
        Box(go, 1, 1, true);
        Show(go, "window-closed");
        // Show must run before this line, because the closed sprite is read from the
        // SpriteRenderer that Show added.
        return Add<Window>(go, "closedWindow", go.GetComponent<SpriteRenderer>().sprite, "openWindow", new Sprite { name = "window-open" },
            "autoClose", true, "onOpenEvent", Calls<UnityEvent>(onOpen), "onCloseEvent", new UnityEvent());
    }

    /// <summary>
    /// The calls are added as persistent calls, so RemoveAllListeners on the event leaves them in
    /// place.
    /// </summary>
    static T Calls<T>(params UnityAction[] calls) where T : UnityEvent, new() {
        var e = new T();
        foreach (var call in calls) e.AddPersistentCall(call);
        return e;
    }

    static void Show(GameObject go, string sprite) => Add<SpriteRenderer>(go, "sprite", new Sprite { name = sprite });

    static GameObject Obj(string name, float x, float y, string tag = "Untagged") {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The child is made at (0, 0) and parented without keeping its world position, so its local
    /// offset stays (0, 0) and it lands on the parent's position.
    /// </summary>
    static GameObject Child(GameObject parent, string name) {
        var child = Obj(name, 0, 0);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger = false) =>
        Add<BoxCollider2D>(go, "size", new Vector2(width, height), "isTrigger", isTrigger);

    /// <summary>
    /// Adds the component, then sets its fields from the name and value pairs.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new() {
        // Awake runs inside AddComponent when the object is in the scene and active, before any
        // fields are set below. Scripts therefore see their defaults in Awake, and the values set
        // here only from Start on.
        var component = go.AddComponent<T>();
        // Fields come in name and value pairs; an odd count throws IndexOutOfRangeException at the
        // last name.
        for (int i = 0; i < fields.Length; i += 2) Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    /// <summary>
    /// The lookup finds public and non-public instance fields, but not private fields declared in a
    /// base class. An unknown name makes GetField return null and the call throw, and a value of
    /// the wrong type throws ArgumentException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
