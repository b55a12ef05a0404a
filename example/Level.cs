// The level, the scene in code: what Unity's scene file would hold. Serialized fields are set by reflection,
// as the scene loader does. Positions are in units; the ground's top is at y = 0, the cat starts at x = 0.
using System.Reflection;
using UnityEngine;

public static class Level {
    public static void Load() {
        Engine.Clear();
        Box(Obj("Ground", 10, -0.5f), 80, 1).gameObject.layer = 8;
        Box(Obj("Ledge", -8, 0.5f), 4, 1).gameObject.layer = 8;

        var cat = Obj("Cat", 0, 0.5f, "Player");
        Add<BoxCollider2D>(cat, "sharedMaterial", new PhysicsMaterial2D());
        Add<Rigidbody2D>(cat);
        var meow = Engine.Prefab(Obj("Meow", 0, 0, "Meow"));
        Box(meow, 1.5f, 1.5f, true);
        var sounder = Engine.Prefab(Obj("Sounder", 0, 0));
        Add<AudioSource>(sounder);
        var speedEffect = Child(cat, "speedEffect");
        speedEffect.active = false;
        var controller = Add<Controller2D>(cat, "groundLayer", (LayerMask)(1 << 8));
        foreach (var anim in new[] { "walkAnim", "jumpAnim", "downAnime", "fallAnim", "stopWalkingAnim", "idleAnim", "jumpEnd" }) {
            Set(controller, anim, Child(cat, anim));
        }
        Set(controller, "catController", Add<CatController>(cat, "controller2D", controller, "meowKey", KeyCode.M,
            "meowObj", meow, "sounder", sounder, "speedEffect", speedEffect,
            "cornerUpOffset", new Vector2(0.55f, 0.4f), "cornerDownOffset", new Vector2(0.55f, -0.4f),
            "sounds", "bell1 bell2 bell3 bell4 bell5 bird jump sound7 land meow sound10 close open break pickup"
                .Split(' ').Select(name => new AudioClip { name = name }).ToList()));

        Add<CamFollow>(Obj("Camera", 0, 0.5f), "target", cat.transform);
    }

    static GameObject Obj(string name, float x, float y, string tag = "Untagged") {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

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
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
