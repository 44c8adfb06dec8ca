/*
 * Drives the game from typed text. Start points Application.persistentDataPath at the save folder,
 * registers the scenes built in Scenes and loads "Loading". Execute splits each line at spaces and
 * dispatches on the first word. Each command acts through Engine, a button, or reflection on the
 * components of a named object, and returns an empty string or a message. Call and Set first pass
 * their words through Named, which finds the longest leading run of words that names an object, so
 * object names may contain spaces. Parse errors are not caught here and reach the caller as
 * exceptions.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Crosstales.OnlineCheck;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity plays for the scripts: starts the game in a save folder, runs frames
/// and takes typed commands.
/// </summary>
public static class Host
{
    public const string Help = "commands: load SCENE | wait SECONDS | click OBJECT | call OBJECT METHOD [ARGS] | "
        + "set OBJECT COMPONENT.FIELD VALUE | swipe up|down | key escape | pause | resume | online on|off | "
        + "show OBJECT | texts | quit";

    /// <summary>Sets the save folder, registers the scenes and loads the first one.</summary>
    public static void Start(string saveDir)
    {
        // GetFullPath resolves a relative folder such as "save" against the current directory.
        Application.persistentDataPath = System.IO.Path.GetFullPath(saveDir);
        Scenes.Register();
        Engine.LoadScene("Loading");
    }

    /// <summary>Runs one command and returns what it has to show.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // rest keeps the original spacing after the command word, so names with spaces reach load,
        // click and show intact; "show Main Camera" gives rest "Main Camera".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "load":
                // Unknown scene names are reported here and never reach Engine.LoadScene.
                if (!Engine.HasScene(rest)) return "no scene " + rest;
                Engine.LoadScene(rest);
                return "";
            case "wait":
                // The invariant culture makes "0.5" mean half a second whatever the machine's
                // locale; text that is not a number throws FormatException.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                return "";
            case "click":
                return Click(rest);
            case "call":
                return Call(words);
            case "set":
                return Set(words);
            case "swipe":
                // Any word other than "up" swipes down; a bare "swipe" has no words[1] and throws
                // IndexOutOfRangeException.
                EasyTouch.Swipe(words[1] == "up" ? EasyTouch.SwipeDirection.Up : EasyTouch.SwipeDirection.Down);
                return "";
            case "key":
                if (words[1] != "escape") return "no key " + words[1];
                Engine.PressKey(KeyCode.Escape);
                return "";
            case "pause":
            case "resume":
                Engine.ApplicationPause(words[0] == "pause");
                return "";
            case "online":
                // Any word but "on" marks the internet as unavailable.
                OnlineCheck.isInternetAvailable = words[1] == "on";
                return "";
            case "show":
                return Show(rest);
            case "texts":
                // One "name: text" line per Text component on an active object; with none, the
                // empty result prints nothing.
                return string.Join("\n", Engine.Objects.Where(o => o.activeInHierarchy)
                    .SelectMany(o => o.GetComponents().OfType<Text>()).Select(t => t.name + ": " + t.text));
            default:
                return Help;
        }
    }

    /// <summary>An object by name, the active one first.</summary>
    public static GameObject Find(string name)
    {
        // When GameObject.Find returns null, the first entry of Engine.Objects with exactly that
        // name is used instead.
        return GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    static string Click(string name)
    {
        // Unlike Find, this uses GameObject.Find alone, with no fallback to Engine.Objects; the
        // button must also be interactable before its listeners run.
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null) return "no active button " + name;
        if (!button.interactable) return name + " is not interactable";
        button.onClick.Invoke();
        return "";
    }

    /// <summary>As SendMessage: every script on the object with that method and as many arguments.</summary>
    static string Call(string[] words)
    {
        // With after 2, words[2] is the method name once Named has rewritten the array; a line too
        // short to hold a name skips Named's loop and yields null.
        GameObject go = Named(ref words, 2);
        if (go == null) return "no object";
        string[] args = words.Skip(3).ToArray();
        bool found = false;
        foreach (Component c in go.GetComponents())
        {
            // For each component, the first instance method, public or not, with that name and
            // exactly as many parameters as arguments is chosen.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == words[2] && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            found = true;
            // Each argument text is converted to its parameter's type, so "3" becomes int 3; a
            // failed conversion throws, and Program reports it as a bad command.
            object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // Every matching component is invoked, not just the first.
            Engine.Invoke(c, m, values);
        }
        return found ? "" : "no method " + words[2] + " on " + words[1];
    }

    /// <summary>As the inspector: a public field of one of the object's components.</summary>
    static string Set(string[] words)
    {
        GameObject go = Named(ref words, 3);
        if (go == null) return "no object";
        // After Named, words[2] is COMPONENT.FIELD and words[3] is the value; a path without a dot
        // has no path[1] and throws IndexOutOfRangeException.
        string[] path = words[2].Split('.');
        // The first component whose short type name matches wins; if none matches, c stays null
        // and f becomes null.
        Component c = go.GetComponents().FirstOrDefault(x => x.GetType().Name == path[0]);
        FieldInfo f = c?.GetType().GetField(path[1]);
        if (f == null) return "no field " + words[2];
        f.SetValue(c, Convert.ChangeType(words[3], f.FieldType, CultureInfo.InvariantCulture));
        return "";
    }

    /// <summary>The object whose name (it may hold spaces) starts the command's arguments, leaving
    /// at least `after` more words; the name becomes words[1].</summary>
    static GameObject Named(ref string[] words, int after)
    {
        // The longest candidate name is tried first, then shortened one word at a time. The start
        // bound leaves after−1 words past the name, so the rewritten array always has index after.
        // Example: [call, Main, Camera, Move, 2] with after 2 tries "Main Camera Move", then "Main
        // Camera", giving [call, Main Camera, Move, 2].
        for (int end = words.Length - after + 1; end > 1; end--)
        {
            GameObject go = Find(string.Join(" ", words.Skip(1).Take(end - 1)));
            if (go == null) continue;
            words = new[] { words[0], go.name }.Concat(words.Skip(end)).ToArray();
            return go;
        }
        return null;
    }

    static string Show(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "no object " + name;
        var sb = new StringBuilder();
        sb.Append(go.name).Append(go.activeInHierarchy ? " (active)" : " (inactive)").Append(" at ").Append(go.transform.position)
            .Append(" scale ").Append(go.transform.localScale);
        if (go.transform.parent != null) sb.Append(" in ").Append(go.transform.parent.name);
        // The first component is skipped; the header line already shows position, scale and
        // parent.
        foreach (Component c in go.GetComponents().Skip(1))
        {
            sb.Append("\n  ").Append(c.GetType().Name);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                sb.Append("\n    ").Append(f.Name).Append(" = ").Append(Describe(f.GetValue(c)));
            // enabled and isPlaying are properties, not fields, so they are looked up by name and
            // printed only where the component type has them.
            foreach (PropertyInfo p in new[] { "enabled", "isPlaying" }.Select(n => c.GetType().GetProperty(n)).Where(p => p != null))
                sb.Append("\n    ").Append(p.Name).Append(" = ").Append(p.GetValue(c));
        }
        return sb.ToString();
    }

    static string Describe(object v)
    {
        // Text values print their text in quotes rather than an object name. Other Unity objects
        // print their name, and lists print their items recursively, so a List<int> of two zeros
        // prints "[0, 0]".
        if (v is Text t) return "\"" + t.text + "\"";
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v is IList list) return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
        return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "null";
    }
}
