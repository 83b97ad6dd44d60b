/*
 * Turns lines of text into actions on the running scene. Run reads one command a line and runs an
 * engine frame before the first and after each. It stops at end of input, at "quit", or once
 * Application.hasQuit is set. Do picks the action by the first word: wait advances the clock in
 * frames, key arms a key for the next frame, and show, send and click act on objects looked up by
 * name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Reads the example's commands, one a line, and runs a frame after each.</summary>
public static class Commands
{
    const double FrameSeconds = 0.1;

    public static void Run(TextReader input)
    {
        // The first frame applies a scene load queued before Run and calls Awake and Start, so the
        // first command can already find the scene's objects.
        Engine.Frame(0);
        string line;
        // hasQuit is tested before reading, so once a frame has quit, no further line is consumed.
        while (!Application.hasQuit && (line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Engine.Frame(0);
        }
    }

    static void Do(string[] words)
    {
        if (words.Length == 0) return;
        if (words[0] == "wait")
        {
            // Splits the wait into frames of at most FrameSeconds, so "wait 0.25" runs frames of
            // 0.1, 0.1 and about 0.05; the small bound keeps a rounding remainder from adding a
            // near-zero frame.
            for (double left = double.Parse(words[1], CultureInfo.InvariantCulture); left > 1e-6; left -= FrameSeconds)
                Engine.Frame((float)Math.Min(FrameSeconds, left));
            return;
        }
        if (words[0] == "key")
        {
            // The key counts as down only in the frame Run calls next, and that frame clears it.
            Input.Press(Enum.Parse<KeyCode>(words[1]));
            return;
        }
        if (words[0] == "show" && words.Length == 1)
        {
            Console.WriteLine("Scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
            foreach (var root in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf)) Tree(root.transform, "  ");
            return;
        }
        // Find skips inactive objects, so a hidden menu gives "No active object".
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (!target)
            Console.WriteLine(words.Length > 1 ? "No active object " + words[1] : "Unknown command " + words[0]);
        else if (words[0] == "show")
            Show(target);
        else if (words[0] == "send")
            target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
        else if (words[0] == "click")
            Click(target);
        else
            Console.WriteLine("Unknown command " + words[0]);
    }

    static void Click(GameObject target)
    {
        var button = target.GetComponent<Button>();
        var toggle = target.GetComponent<Toggle>();
        // A Button wins over a Toggle on the same object.
        if (button && button.interactable)
            button.onClick?.Invoke();
        else if (button)
            Console.WriteLine(target.name + " is not interactable");
        else if (toggle)
        {
            // isOn flips first, so the listener receives the new value.
            toggle.isOn = !toggle.isOn;
            toggle.onValueChanged?.Invoke(toggle.isOn);
        }
        else
            Console.WriteLine(target.name + " has no Button or Toggle");
    }

    static void Tree(Transform node, string indent)
    {
        Console.WriteLine(indent + node.name);
        foreach (Transform child in node)
            if (child.gameObject.activeSelf) Tree(child, indent + "  ");
    }

    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + ": position " + target.transform.position + ", localScale " + target.transform.localScale);
        foreach (var component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var type = component.GetType();
            // Only members declared by the component's own type are listed, so inherited ones such
            // as name are left out; delegate fields like onClick are skipped.
            var fields = type.GetFields().Where(f => f.DeclaringType == type && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                .Select(f => f.Name + " = " + Text(f.GetValue(component)))
                .Concat(type.GetProperties().Where(p => p.DeclaringType == type).Select(p => p.Name + " = " + Text(p.GetValue(component))));
            Console.WriteLine("  " + type.Name + " " + string.Join(", ", fields));
        }
    }

    /// <summary>
    /// Strings fall to the last arm rather than being listed as characters; numbers use the
    /// invariant culture, so 0.5 prints as 0.5 and not 0,5.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o.name,
        System.Collections.IEnumerable list and not string => "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
