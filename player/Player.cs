// Does the Unity player's part and no more: starts the game's start class on the frame loop, then
// reads commands from standard input, one a line, running frames between them:
//   tap PATH | type PATH TEXT | send PATH MESSAGE | frames N | dump | quit
// send delivers a message to an object as an animation clip's event would: the clips are blank
// placeholders here and carry no events of their own.
// PATH is an object's path from its root, as dump prints it (Name#2 for the second of a name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LANNEZO.Core;
using UnityEngine;

static class Player
{
    static void Main()
    {
        Engine.EchoLog = true; // the player log, on standard error
        new GameObject("GameMain").AddComponent<GameMain>();
        for (int i = 0; i < 3000 && VFSceneManager.CurrentScene == null; i++) Frame();
        Settle();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "tap":
                    var tapped = Find(words.Length > 1 ? line.Trim().Substring(4) : "");
                    if (tapped == null) break;
                    tapped.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    tapped.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    tapped.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Settle();
                    break;
                case "type":
                    var input = words.Length > 2 ? Find(words[1]) : null;
                    var field = input == null ? null : input.GetComponent<UIInput>();
                    if (field == null) { Console.WriteLine("no input there"); break; }
                    field.value = words[2];
                    field.Submit();
                    Settle();
                    break;
                case "send":
                    var receiver = words.Length > 2 ? Find(words[1]) : null;
                    if (receiver == null) break;
                    receiver.SendMessage(words[2], SendMessageOptions.DontRequireReceiver);
                    Settle();
                    break;
                case "frames":
                    for (int i = int.Parse(words[1]); i > 0; i--) Frame();
                    break;
                case "dump":
                    foreach (var root in Engine.Roots.Where(r => r.activeSelf)) Dump(root.transform, root.name);
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: tap PATH | type PATH TEXT | send PATH MESSAGE | frames N | dump | quit");
                    break;
            }
        }
    }

    static void Frame()
    {
        Engine.Frame();
        Thread.Sleep(2);
    }

    // Runs frames until no request is queued or running, then a second more for effects to end.
    static void Settle()
    {
        for (int i = 0; i < 3000 && VFApiConnectManager.HasTask(); i++) Frame();
        for (int i = 0; i < 30; i++) Frame();
    }

    static GameObject Find(string path)
    {
        var names = path.Split('/');
        var node = Engine.Roots.FirstOrDefault(r => r.activeSelf && r.name == names[0]);
        for (int i = 1; node != null && i < names.Length; i++)
        {
            // "Name#2" is the second active child of that name, as dump prints it.
            var name = names[i].Split('#');
            node = node.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf && g.name == name[0])
                .Skip(name.Length > 1 ? int.Parse(name[1]) - 1 : 0).FirstOrDefault();
        }
        if (node == null) Console.WriteLine("not found: " + path);
        return node;
    }

    // GetComponents, not GetComponent, so that looking does not add components to placeholders.
    static void Dump(Transform node, string path)
    {
        var line = path;
        var label = node.GetComponents<UILabel>().FirstOrDefault();
        if (label != null) line += "  label \"" + label.text + "\"";
        var sprite = node.GetComponents<UISprite>().FirstOrDefault();
        if (sprite != null) line += "  sprite " + sprite.spriteName;
        var texture = node.GetComponents<UITexture>().FirstOrDefault();
        if (texture != null && texture.mainTexture != null) line += "  texture " + texture.mainTexture.name;
        var button = node.GetComponents<UIButton>().FirstOrDefault();
        if (button != null) line += button.isEnabled ? "  button" : "  button (disabled)";
        Console.WriteLine(line);
        var seen = new Dictionary<string, int>();
        foreach (Transform child in node)
        {
            if (!child.gameObject.activeSelf) continue;
            int count;
            seen[child.name] = count = seen.TryGetValue(child.name, out count) ? count + 1 : 1;
            Dump(child, path + "/" + child.name + (count > 1 ? "#" + count : ""));
        }
    }
}
