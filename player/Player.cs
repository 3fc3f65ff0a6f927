// The start: does the host's part of the engine. It builds the title scene, runs the engine
// stand-in's loop and turns typed commands into the taps and button presses a player makes, then
// prints every text and object on screen that changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    static Dictionary<Text, string> texts = new Dictionary<Text, string>();
    static Dictionary<string, int> shown = new Dictionary<string, int>();

    public static void Main()
    {
        open("title");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") command(line);
        command("quit");
    }

    public static void open(string scene)
    {
        Engine.build_scene = Scenes.build;
        Engine.load(scene);
        Engine.next();
        changes();
    }

    public static void command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        try
        {
            if (word[0] == "call") call(word[1], word[2], word.Length > 3 ? word[3] : null);
            else if (word[0] == "tap") Engine.tap(GameObject.Find(word[1]));
            else if (word[0] == "wait") for (int i = 0; i < float.Parse(word[1]) * 60; i++) Engine.frame();
            else if (word[0] == "quit") Engine.quit();
            else Console.WriteLine("commands: call TARGET METHOD [NUMBER], tap NAME, wait SECONDS, quit");
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        Engine.next();
        changes();
    }

    // A button press: a public method of the object named target or of a component on it, or of
    // the component of that type.
    static void call(string target, string name, string number)
    {
        GameObject go = Engine.scene.FirstOrDefault(o => o.name == target);
        IEnumerable<object> targets = go != null ? go.components.Prepend<object>(go)
            : Engine.scene.SelectMany(o => o.components).Where(c => c.GetType().Name == target);
        foreach (object t in targets)
        {
            MethodInfo m = t.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (number == null ? 0 : 1));
            if (m == null) continue;
            Type type = number == null ? null : m.GetParameters()[0].ParameterType;
            m.Invoke(t, number == null ? null : new[] { type == typeof(bool) ? number != "0" : Convert.ChangeType(number, type) });
            return;
        }
        Console.WriteLine("no " + name + " on " + target);
    }

    // Printed against the last call; the scene builder calls it with print off, so a new scene
    // shows what its objects set as they woke and started.
    public static void changes(bool print = true)
    {
        var now_texts = new Dictionary<Text, string>();
        var now_shown = new Dictionary<string, int>();
        foreach (GameObject go in Engine.scene)
        {
            if (go.activeInHierarchy && go.components.Count > 0) now_shown[go.name] = now_shown.GetValueOrDefault(go.name) + 1;
            foreach (Text t in go.components.OfType<Text>())
            {
                now_texts[t] = t.text;
                if (print && t.text != texts.GetValueOrDefault(t)) Console.WriteLine(go.name + ": " + t.text?.Replace("\n", " "));
            }
        }
        foreach (string name in now_shown.Keys.Union(shown.Keys))
        {
            int was = shown.GetValueOrDefault(name), now = now_shown.GetValueOrDefault(name);
            if (print && was != now) Console.WriteLine(name + ": " + (now == 0 ? "off" : was + now > 1 ? now + " on" : "on"));
        }
        texts = now_texts;
        shown = now_shown;
    }
}
