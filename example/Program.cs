/*
 * Runs the game from text: Main loads the scene, then passes each input line to Execute until
 * input ends or the game asks to quit. Execute dispatches on the first word. It steps frames
 * through PlayerLoop, reaches script methods by reflection through Call and Convert, or prints an
 * object tree with Show, whose text comes from the small formatters F, V, C and Esc. A failure on
 * any line is caught and printed, so one bad line does not end the session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: loads the scene, then reads one command a line and hands it to the scripts, as the
/// engine hands them a user's taps, keys and frames.
/// </summary>
public static class Program
{
    /// <summary>Seconds a frame.</summary>
    public const float FRAME = 0.02f;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Scene.Load();
        Console.WriteLine("Scene loaded; game state " + GameManager.m_iGameState + ".");
        string line;
        // The quit request is checked before each read, so a command that quits the game ends the
        // session without reading another line.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // A method called by reflection fails wrapped in a TargetInvocationException, so its
            // inner exception carries the script's own message.
            try { Execute(line, Console.Out); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        if (Application.quitRequested) Console.WriteLine("The game quit.");
    }

    public static void Execute(string line, TextWriter output)
    {
        // Words are split at spaces; double quotes keep a path with spaces together.
        string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "tick":
                // Seconds become whole frames: "tick 0.5" is 0.5 / 0.02 = 25 steps and "tick 1" is
                // 50. Stepping stops early once the game asks to quit.
                for (int i = (int)Math.Round(float.Parse(words[1], Inv) / FRAME); i > 0 && !Application.quitRequested; i--)
                    PlayerLoop.Step(FRAME);
                break;
            case "call": Call(Get(words[1]), words[2], words.Skip(3).ToArray(), output); break;
            case "key": Input.Release(words[1]); break;
            case "active": Get(words[1]).SetActive(words[2] == "1"); break;
            case "show": Show(Get(words[1]), "", output); break;
            default: throw new ArgumentException("unknown command " + words[0] + "; use tick, call, key, active or show");
        }
    }

    static GameObject Get(string path)
    {
        return Scene.Find(path) ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// As a tapped button does: calls the method on the object's script that has it, private ones
    /// included, with each word turned into the parameter's type. A returned value is printed.
    /// </summary>
    static void Call(GameObject go, string method, string[] args, TextWriter output)
    {
        // Scripts are tried in component order. Within each, the search starts at its own class
        // and goes down through its bases, stopping before MonoBehaviour. DeclaredOnly keeps each
        // level to its own methods, so a derived method is found before a base one. The first
        // match by name and argument count runs, and no other.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                object result = m.Invoke(script, m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
                // An engine object prints as its name, anything else as its string form.
                if (m.ReturnType != typeof(void)) output.WriteLine(method + " returned " + (result is UnityEngine.Object obj ? obj.name : result));
                return;
            }
        throw new ArgumentException("no script on " + go.name + " has " + method + " with " + args.Length + " arguments");
    }

    /// <summary>A number, bool, enum member name, "x,y[,z]" vector or point, or an object's path.</summary>
    static object Convert(string word, Type type)
    {
        if (type == typeof(bool)) return bool.Parse(word);
        if (type.IsEnum) return Enum.Parse(type, word);
        if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(PointerEventData))
        {
            // "3,4" gives (3, 4, 0) and "1,2,3" gives (1, 2, 3); a Vector2 drops z and a
            // PointerEventData carries only the position.
            float[] f = word.Split(',').Select(x => float.Parse(x, Inv)).ToArray();
            Vector3 v = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
            if (type == typeof(PointerEventData)) return new PointerEventData { position = v };
            return type == typeof(Vector2) ? (object)(Vector2)v : v;
        }
        if (type == typeof(GameObject)) return Get(word);
        // The first component of the wanted type on the object at that path; First throws if there
        // is none.
        if (typeof(Component).IsAssignableFrom(type)) return Get(word).GetComponents<Component>().First(type.IsInstanceOfType);
        return System.Convert.ChangeType(word, type, Inv);
    }

    /// <summary>
    /// The object and its children: state, transform (where it is not the default), and what each
    /// component shows (colours where they are not white).
    /// </summary>
    static void Show(GameObject go, string pad, TextWriter o)
    {
        Transform t = go.transform;
        // Only what differs from a fresh object is listed: a position off zero, a scale off 1, a
        // rotation off zero.
        o.WriteLine(pad + go.name + (go.activeSelf ? "" : " (inactive)")
            + (t.localPosition.Equals(Vector3.zero) ? "" : " pos=" + V(t.localPosition))
            + (t.localScale.Equals(new Vector3(1f, 1f, 1f)) ? "" : " scale=" + V(t.localScale))
            + (t.localRotation.eulerAngles.Equals(Vector3.zero) ? "" : " rot=" + V(t.localRotation.eulerAngles)));
        foreach (Component c in go.GetComponents<Component>())
        {
            string off = c is Behaviour b && !b.enabled ? " (disabled)" : "";
            // Each component takes the first case it fits, so the MonoBehaviour case gets only
            // scripts not matched above. A component that fits no case prints nothing.
            switch (c)
            {
                case Text x: o.WriteLine(pad + "  Text \"" + Esc(x.text) + "\"" + (x.font ? " font=" + x.font.name : "") + " size=" + x.fontSize + C(x.color) + off); break;
                case TextMeshPro x: o.WriteLine(pad + "  TextMeshPro \"" + Esc(x.text) + "\"" + C(x.color)); break;
                case Image x: o.WriteLine(pad + "  Image" + (x.sprite ? " sprite=" + x.sprite.name : "") + " fill=" + F(x.fillAmount) + C(x.color) + off); break;
                case Button x: o.WriteLine(pad + "  Button interactable=" + x.interactable); break;
                case AudioSource x: o.WriteLine(pad + "  AudioSource plays=" + x.played.Count + " last=" + x.played.LastOrDefault()?.name); break;
                case Renderer x:
                    foreach (Material m in x.sharedMaterials)
                        o.WriteLine(pad + "  Material " + m.name + " shader=" + m.shader.name + C(m.color));
                    break;
                case MonoBehaviour x: o.WriteLine(pad + "  " + x.GetType().Name + Values(x)); break;
            }
        }
        // Children print after their parent's components, two spaces further in, depth first.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, pad + "  ", o);
    }

    /// <summary>A script's public fields and properties of plain types, static ones included.</summary>
    static string Values(MonoBehaviour script)
    {
        string s = "";
        foreach (MemberInfo m in script.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy))
        {
            // Members declared by the engine's own types are skipped, leaving the game's fields
            // and properties.
            if (m.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly) continue;
            // A throwing getter comes back as a TargetInvocationException; that member is skipped
            // and the rest still print.
            try
            {
                // Non-field members other than plain properties, and indexed properties, give
                // null. Strings, arrays and class objects fit no branch below, so none of these
                // print.
                object value = m is FieldInfo f ? f.GetValue(script) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(script) : null;
                if (value is float x) s += " " + m.Name + "=" + F(x);
                else if (value is Vector3 v) s += " " + m.Name + "=" + V(v);
                else if (value is Quaternion q) s += " " + m.Name + "=" + V(q.eulerAngles);
                else if (value != null && (value.GetType().IsPrimitive || value.GetType().IsEnum || value is Vector2)) s += " " + m.Name + "=" + Format(value);
            }
            catch (TargetInvocationException) { }
        }
        return s;
    }

    static string Format(object value)
    {
        return value is Vector2 v ? "(" + F(v.x) + ", " + F(v.y) + ")" : System.Convert.ToString(value, Inv);
    }

    /// <summary>
    /// Rounds to three decimals and drops trailing zeros: 1.23456 gives "1.235" and 2 gives "2".
    /// Adding 0 turns the negative zero that -0.0001 rounds to into 0.
    /// </summary>
    static string F(float f) { return ((float)Math.Round(f, 3) + 0f).ToString("0.###", Inv); }
    static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
    static string C(Color c) { return c.Equals(Color.white) ? "" : " color=(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }
    static string Esc(string s) { return s.Replace("\n", "\\n"); }
}
