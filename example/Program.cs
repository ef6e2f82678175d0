// The player: the host's part. It starts the game through its start (Boot), runs frames of 0.02
// seconds, and reads one command a line from standard input; `show` prints the screen.
using System;
using StandIn;
using UnityEngine;

Host.Load(typeof(Boot).Assembly);
string line;
GameObject hovered = null;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }
    catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
    {
        Console.WriteLine("bad command: " + line);
    }
}

if (!Host.quit)
{
    Application.Quit();
    Host.Frame();
}

void Command(string[] words)
{
    if (words.Length == 0) return;
    var go = words.Length > 1 && words[0] is "click" or "hover" or "drag" or "trigger" or "collide" or "send"
        ? Host.Find(words[1])
        : null;
    switch (words[0])
    {
        case "press":
            Host.Key(Enum.Parse<KeyCode>(words[1]), true);
            Host.Frame();
            Host.Key(Enum.Parse<KeyCode>(words[1]), false);
            break;
        case "hold":
            Host.Key(Enum.Parse<KeyCode>(words[1]), true);
            Wait(float.Parse(words[2]));
            Host.Key(Enum.Parse<KeyCode>(words[1]), false);
            break;
        case "wait":
            Wait(float.Parse(words[1]));
            break;
        case "mouse":
            Host.Mouse(int.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
            Host.Frame();
            break;
        case "show":
            Console.Write(Host.Show());
            Console.WriteLine("--");
            break;
        case "quit":
            Application.Quit();
            Host.Frame();
            break;
        case var _ when go == null:
            Console.WriteLine("no such object or command: " + string.Join(' ', words));
            break;
        case "click":
            Host.Click(go);
            Host.Frame();
            break;
        case "hover":
            if (hovered != null) Host.Hover(hovered, false);
            Host.Hover(hovered = go, true);
            break;
        case "drag":
            Host.Drag(go, float.Parse(words[2]), float.Parse(words[3]));
            Host.Frame();
            break;
        case "trigger":
            var other = Host.Find(words[2]);
            if (other != null) Host.Trigger(go, other);
            break;
        case "collide":
            Host.Collide(go);
            break;
        case "send":
            Host.Send(go, words[2]);
            break;
    }
}

static void Wait(float seconds)
{
    for (var i = 0; i < Math.Round(seconds / 0.02) && !Host.quit; i++) Host.Frame();
}
