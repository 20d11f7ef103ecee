/*
 * Runs one text command: the first word picks an action and the rest are its arguments, with
 * numbers read in the invariant culture. Objects are looked up by their parent path through Find,
 * and Body narrows that to objects with a Collider. The objects found are either changed directly
 * or passed to Engine calls for frames, keys, the pointer and contacts, while Show and Format
 * print components and public fields by reflection. Bad arguments are printed instead of thrown,
 * so a loop reading commands keeps going.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The example's commands (README.md lists them): each passes input or contacts on to the engine stand-in.</summary>
public static class Host
{
    public static void Run(string line)
    {
        // Everything after a '#' is dropped, and a null separator splits on any whitespace with
        // empty entries removed: "load  3 # menu" becomes ["load", "3"], and a blank or
        // comment-only line returns at once.
        string[] a = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // ArgumentException messages come from lookups such as Find and Body. A missing word
        // indexes past the array, and an unparsable or too large number fails in Parse; those
        // three print Bad arguments with the line. Other exceptions are not caught here.
        try
        {
            switch (a[0])
            {
                case "load":
                    // A whole number loads by index and anything else by scene name, so "load 0"
                    // and "load Game" both work; either way one Engine.Frame follows.
                    if (int.TryParse(a[1], out int index)) Application.LoadLevel(index);
                    else Application.LoadLevel(a[1]);
                    Engine.Frame();
                    break;
                case "run":
                    for (int i = int.Parse(a[1]); i > 0; i--) Engine.Frame();
                    break;
                case "call":
                    GameObject target = Find(a[1]);
                    // An object with a disabled Button takes neither SetActive nor a message. The
                    // words after the method name are joined with single spaces and typed by Arg,
                    // so "call Door Open 2" sends the int 2, and no extra words sends null.
                    if (target.GetComponent<Button>() is Button button && !button.enabled) Console.WriteLine(a[1] + "'s button is disabled: nothing sent");
                    else if (a[2] == "SetActive") target.SetActive(bool.Parse(a[3]));
                    else target.SendMessage(a[2], a.Length > 3 ? Arg(string.Join(" ", a.Skip(3))) : null);
                    break;
                case "slide":
                    Slider slider = Find(a[1]).GetComponent<Slider>() ?? throw new ArgumentException(a[1] + " has no slider");
                    slider.value = Mathf.Clamp01(Number(a[2]));
                    break;
                case "key":
                    if (!Enum.TryParse(a[1], out KeyCode key)) throw new ArgumentException("Unknown key " + a[1]);
                    Engine.Key(key);
                    break;
                case "mouse":
                    Engine.Mouse(Number(a[1]), Number(a[2]));
                    break;
                case "point":
                    Camera cam = Camera.main ?? throw new ArgumentException("No main camera");
                    // The object's world position is projected through the main camera, and only
                    // the screen x and y are passed on; the depth is dropped.
                    Vector3 p = cam.WorldToScreenPoint(Find(a[1]).transform.position);
                    Engine.Mouse(p.x, p.y);
                    break;
                case "down":
                case "up":
                    Engine.Button(a[0] == "down");
                    break;
                case "hit":
                    Engine.Hit(Body(a[1]), Body(a[2]), Number(a[3]));
                    break;
                case "enter":
                case "stay":
                case "exit":
                    Engine.Contact(Body(a[1]), Body(a[2]), char.ToUpper(a[0][0]) + a[0].Substring(1));
                    break;
                case "show":
                    Show(Find(a[1], true));
                    break;
                case "prefs":
                    foreach (var pref in Engine.Prefs.OrderBy(k => k.Key, StringComparer.Ordinal))
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                case "set":
                    PlayerPrefs.SetInt(a[1], int.Parse(a[2]));
                    break;
                default:
                    Console.WriteLine("Unknown command " + a[0]);
                    break;
            }
        }
        catch (ArgumentException e) { Console.WriteLine(e.Message); }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
        {
            Console.WriteLine("Bad arguments: " + line.Trim());
        }
    }

    /// <summary>
    /// With the invariant culture, "0.5" always reads as one half, whatever the machine's culture.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// The order of tries decides the type: "2" becomes the int 2, "true" or "True" a bool, "2.5" a
    /// float, and anything else stays a string.
    /// </summary>
    static object Arg(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (bool.TryParse(s, out bool b)) return b;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return s;
    }

    /// <summary>
    /// Joins names from the root down, as in "Canvas/Panel/OK". Find prefixes both sides with "/",
    /// so "OK" matches that path but not "Canvas/MyOK", and the first match in Engine.Objects wins.
    /// </summary>
    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    /// <summary>An object by name, or by the end of its path of parents (Parent/Child).</summary>
    public static GameObject Find(string path, bool inactiveToo = false) =>
        Engine.Objects.FirstOrDefault(g => (inactiveToo || g.activeInHierarchy) && ("/" + Path(g)).EndsWith("/" + path))
        ?? throw new ArgumentException("No object " + path);

    static GameObject Body(string path)
    {
        GameObject g = Find(path);
        return g.GetComponent<Collider>() != null ? g : throw new ArgumentException(path + " has no collider");
    }

    static void Show(GameObject g)
    {
        // active= prints the object's own flag, so a child of a hidden parent can still print
        // true.
        Console.WriteLine(Path(g) + ": active=" + g.activeSelf + " tag=" + g.tag + " position=" + g.transform.position + " rotation=" + Format(g.transform.rotation) + " scale=" + g.transform.localScale
            + " children=" + Format(Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject)));
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            string fields = string.Join(" ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(c))));
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? " enabled=" + b.enabled : "") + " " + fields);
        }
    }

    static string Format(object v)
    {
        switch (v)
        {
            case null: return "null";
            case UnityEngine.Object o: return o == null ? "null" : o.name;
            // Strings are caught before IEnumerable; otherwise a string would print as a list of
            // its characters.
            case string s: return "\"" + s + "\"";
            // "0.###" keeps at most three decimals: 1.23456 prints as 1.235 and 2 as 2.
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        }
        string text = Convert.ToString(v, CultureInfo.InvariantCulture);
        // A ToString that still returns the full type name has not been overridden. Structs and
        // [Serializable] classes then print their fields instead, as in {a=1 b=0.5}.
        if (text == v.GetType().FullName && (v.GetType().IsValueType || v.GetType().IsDefined(typeof(SerializableAttribute), false)))
            return "{" + string.Join(" ", v.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(v)))) + "}";
        return text;
    }
}
