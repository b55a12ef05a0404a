// The start, the host's part: loads the level, plays it frame by frame from the key arguments, printing
// the log as it goes, then prints the screen.
using UnityEngine;

public static class Program {
    public static void Main(string[] args) {
        Level.Load();
        Play(args);
        Console.WriteLine("--- screen");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
            var line = o.name + " " + (Vector2)o.transform.position;
            if (o.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite) line += " sprite " + sprite.name;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Each argument is key names joined by + (_ for none), held for *N frames (1 without).
    /// </summary>
    public static void Play(params string[] args) {
        foreach (var arg in args) {
            var parts = arg.Split('*');
            var keys = parts[0] == "_" ? [] : parts[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = parts.Length > 1 ? int.Parse(parts[1]) : 1; i > 0; i--) Engine.Step(keys);
        }
    }
}
