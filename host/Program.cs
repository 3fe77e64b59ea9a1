// The start: does the Unity player's part. It builds the scene, runs the loop and reads commands from standard input,
// one a line, and after each prints the screen: every Text and TextMesh on it as `object: text`, the sounds played,
// then an empty line. See the README for the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

if (args.Contains("--offline")) Application.internetReachability = NetworkReachability.NotReachable;
Player.Load(Scene.Build);
Player.Step();
Print();
string line;
while (!Player.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 3);
    var what = words.Length > 1 ? On(words[1]) : null;
    switch (words[0])
    {
        case "click" when what?.GetComponent<Button>() is Button button:
            Player.Run(button.onClick.Invoke);
            break;
        case "tap" when what != null:
            Player.Send(what, "OnMouseDown");
            break;
        case "type" when what?.GetComponent<InputField>() is InputField field:
            field.text = words.Length > 2 ? words[2] : "";
            break;
        case "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
            for (int i = 1; i < seconds / Time.fixedDeltaTime && !Player.quit; i++) Player.Step();
            break;
        case "swipe" when words.Length > 1 && words[1] is "up" or "down":
            Input.touches.Add(new Touch { phase = TouchPhase.Began });
            Player.Step();
            Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(0, words[1] == "up" ? 300 : -300) });
            Player.Step();
            break;
        case "key" when words.Length > 1 && Enum.TryParse<KeyCode>(words[1], out var key):
            Input.keys.Add(key);
            break;
        default:
            Console.WriteLine("can't read: " + line);
            continue;
    }
    Player.Step();
    Print();
}

// An object on screen: active, and not moved off it by an animator's clip.
static GameObject On(string name) => Player.objects.FirstOrDefault(g => g.name == name && OnScreen(g));

static bool OnScreen(GameObject g) => g.activeInHierarchy && Shown(g);

static bool Shown(GameObject g) => (g.GetComponent<Animator>()?.shown ?? true) && (g.transform.parent == null || Shown(g.transform.parent.gameObject));

static void Print()
{
    foreach (var g in Player.objects.Where(OnScreen))
        foreach (var text in g.components.Select(c => (c as Text)?.text ?? (c as TextMesh)?.text).Where(t => !string.IsNullOrEmpty(t)))
            Console.WriteLine(g.name + ": " + text.Replace("\n", "\\n"));
    foreach (var clip in Player.played) Console.WriteLine("sound: " + clip);
    Player.played.Clear();
    Console.WriteLine();
}
