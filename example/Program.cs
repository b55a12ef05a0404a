// The start, the host's part: loads the level, plays it frame by frame from the key arguments, printing
// the log as it goes, then prints the screen.
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main(string[] args) {
        Level.Load();
        Play(args);
        Console.WriteLine("--- screen");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
            var line = o.name + " " + (Vector2)o.transform.position;
            if (o.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite) line += " sprite " + sprite.name;
            if (o.GetComponent<Text>() is Text text) line += $" text \"{text.text}\"";
            foreach (var (id, value) in o.GetComponent<Renderer>()?.material?.floats ?? new()) line += $" {Shader.properties[id]} {value:0.00}";
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Each argument is key names joined by + (_ for none), held for *N frames (1 without), or Click,
    /// which clicks the button shown.
    /// </summary>
    public static void Play(params string[] args) {
        foreach (var arg in args) {
            if (arg == "Click") {
                Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null)?.onClick.Invoke();
                continue;
            }
            var parts = arg.Split('*');
            var keys = parts[0] == "_" ? [] : parts[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = parts.Length > 1 ? int.Parse(parts[1]) : 1; i > 0; i--) Engine.Step(keys);
        }
    }
}
