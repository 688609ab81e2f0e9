// The start: does the engine's part for the scripts in src/. It builds the scenes (Sceny), loads the
// first, and runs its frames from the commands typed on standard input, one a line (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

// Set before any scene is built, so scripts see a handheld device from their first frame.
if (args.Contains("handheld"))
    SystemInfo.deviceType = DeviceType.Handheld;
// Must precede Host.Start, which looks the scene up by name in Host.scenes.
Sceny.Zarejestruj();
Host.Start("ladowanie");
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    // A blank line gives no words, so FirstOrDefault is null and the line is skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Counts 0.02 s frames: "wait 1" runs 50, and input set before it shows in the
                // first of them.
                Host.Run(float.Parse(words[1]));
                break;
            case "key":
                Host.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "axis":
                Host.Axis(words[1], float.Parse(words[2]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "press":
            case "release":
                Host.Press(words[0] == "press");
                break;
            case "touch":
                Host.Touch(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                break;
            case "lift":
                Host.Lift();
                break;
            case "click":
                var target = words[1].Split('.');
                // Needs exactly one dot, as in "Menu.Start"; the optional third word is passed on,
                // and null goes when it is absent.
                if (target.Length != 2 || !ExecuteEvents.Execute(target[0], target[1], words.ElementAtOrDefault(2)))
                    Console.WriteLine($"Nothing to click: no active {target[0]} with a method {target.ElementAtOrDefault(1)}");
                break;
            case "show":
                foreach (var g in Host.Objects)
                    Console.WriteLine($"{g.name} {g.transform.position.x:0.00} {g.transform.position.y:0.00} {g.transform.eulerAngles.z:0}");
                break;
            default:
                Console.WriteLine($"Unknown command: {words[0]}");
                break;
        }
    }
    catch (Exception e)
    {
        // Bad numbers, missing words and exceptions from scripts end only this line; reading goes
        // on with the next.
        Console.WriteLine($"Error in \"{line}\": {e.Message}");
    }
}
