using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The user's typed lines, as the taps on a phone's screen:
///   look                              the active windows, their texts, inputs and toggles, and the
///                                     numbered buttons that code gave listeners
///   tap Button#n                      presses the n-th button that look listed
///   tap Class[#n] Method [args...]    calls a handler of the n-th live object of the class (from 1)
///   type Class[#n] field text...      sets the text of an InputField (or Text) field of that object
///   click x y                         a left click at that screen point
///   key Name                          a key press (a KeyCode name)
///   wait seconds                      lets that many seconds of frames pass
/// An argument "x,y" is the pointer at that screen point; "Class#n" is that live object.
///   quit                              ends
/// </summary>
public class PlayerConsole
{
    readonly TextWriter m_Out;
    float m_WaitUntil = -1;

    public PlayerConsole(TextWriter output) { m_Out = output; }

    public bool Quit { get; private set; }
    public bool Idle { get { return Time.realtimeSinceStartup >= m_WaitUntil; } }

    public void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "look": Look(); break;
                case "tap": Tap(words); break;
                case "type": Type(words, line); break;
                case "click": Input.Click(new Vector3(Number(words[1]), Number(words[2]))); break;
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "wait": m_WaitUntil = Time.realtimeSinceStartup + float.Parse(words[1], CultureInfo.InvariantCulture); break;
                case "quit": Quit = true; break;
                default: m_Out.WriteLine("? look | tap Button#n | tap Class[#n] Method [args] | type Class[#n] field text | click x y | key Name | wait s | quit"); break;
            }
        }
        catch (Exception e)
        {
            m_Out.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
    }

    /// <summary>
    /// The buttons that code gave listeners, on active objects, in the order of the scene.
    /// </summary>
    public static List<Button> Buttons()
    {
        return Roots().SelectMany(r => r.GetComponentsInChildren<Button>())
            .Where(b => b.isActiveAndEnabled && b.onClick.GetListenerCount() > 0).ToList();
    }

    static IEnumerable<GameObject> Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
    }

    /// <summary>
    /// The nearest T at or above c, found without asking for it (a placeholder would gain one).
    /// </summary>
    static T Up<T>(Component c) where T : Component
    {
        for (var t = c.transform; t != null; t = t.parent)
        {
            var found = t.GetComponents<T>().FirstOrDefault();
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// A window: a GeneralObj, or a scene's own window script (StageEditorWnd).
    /// </summary>
    static bool IsWindow(Component c) { return c is GeneralObj || c.GetType().Name.EndsWith("Wnd"); }

    static Component Window(Component c)
    {
        for (var t = c.transform; t != null; t = t.parent)
        {
            var found = t.GetComponents<MonoBehaviour>().FirstOrDefault(IsWindow);
            if (found != null) return found;
        }
        return null;
    }

    static string TextOf(Component c)
    {
        var text = c.GetComponentsInChildren<Text>().Select(t => t.text).Concat(c.GetComponentsInChildren<TMP_Text>().Select(t => t.text))
            .FirstOrDefault(t => !string.IsNullOrEmpty(t));
        return text == null ? c.name : text.Replace("\n", " / ");
    }

    void Look()
    {
        foreach (var wnd in Roots().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).Where(IsWindow))
        {
            m_Out.WriteLine("[" + wnd.GetType().Name + "]");
            foreach (var part in wnd.GetComponentsInChildren<Component>())
            {
                if (Window(part) != wnd) continue;
                if (part is InputField input) m_Out.WriteLine("  input " + input.name + ": " + input.text);
                else if (part is Toggle toggle) m_Out.WriteLine("  toggle " + toggle.name + ": " + (toggle.isOn ? "on" : "off"));
                else if (part is Text text && text.text != string.Empty && Up<InputField>(text) == null) m_Out.WriteLine("  " + text.text.Replace("\n", " / "));
                else if (part is TMP_Text tmp && tmp.text != string.Empty) m_Out.WriteLine("  " + tmp.text.Replace("\n", " / "));
            }
        }
        var buttons = Buttons();
        for (int i = 0; i < buttons.Count; ++i)
            m_Out.WriteLine("Button#" + (i + 1) + " " + TextOf(buttons[i]));
    }

    /// <summary>
    /// The n-th (from 1) live object of a class named as "Class" or "Class#n".
    /// </summary>
    static Component Find(string name)
    {
        string[] parts = name.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        var found = UnityEngine.Object.FindObjectsOfType<Component>().Where(c => c.GetType().Name == parts[0])
            .OrderBy(c => c.GetInstanceID()).ElementAtOrDefault(n - 1);
        if (found == null) throw new ArgumentException("no live " + name);
        return found;
    }

    /// <summary>
    /// A tap reaches nothing while the canvas's raycaster is off (the game turns it off during its
    /// screen changes).
    /// </summary>
    static void CheckInput(Component target)
    {
        var raycaster = Up<GraphicRaycaster>(target);
        if (raycaster != null && !raycaster.enabled) throw new InvalidOperationException(Blocked);
    }

    public const string Blocked = "input is blocked";

    void Tap(string[] words)
    {
        if (words[1].StartsWith("Button#"))
        {
            var buttons = Buttons();
            int n = int.Parse(words[1].Substring("Button#".Length));
            if (n < 1 || n > buttons.Count) throw new ArgumentException("no Button#" + n);
            CheckInput(buttons[n - 1]);
            buttons[n - 1].onClick.Invoke();
            return;
        }
        var target = Find(words[1]);
        CheckInput(target);
        var args = words.Skip(3).ToArray();
        var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == args.Length);
        if (method == null) throw new ArgumentException(words[1] + " has no " + words[2] + " of " + args.Length + " arguments");
        var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        var result = method.Invoke(target, values);
        if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
    }

    static float Number(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }

    static object Convert(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value);
        if (typeof(UnityEngine.EventSystems.BaseEventData).IsAssignableFrom(type))
        {
            string[] xy = value.Split(',');
            var point = new Vector2(Number(xy[0]), Number(xy[1]));
            return new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = point, pressPosition = point };
        }
        if (typeof(Component).IsAssignableFrom(type)) return Find(value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    void Type(string[] words, string line)
    {
        var target = Find(words[1]);
        CheckInput(target);
        var field = target.GetType().GetField(words[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        object part = field == null ? null : field.GetValue(target);
        if (!(part is InputField) && !(part is Text)) throw new ArgumentException(words[1] + " has no InputField or Text " + words[2]);
        int start = line.IndexOf(words[2], line.IndexOf(words[1]) + words[1].Length) + words[2].Length;
        if (part is InputField input) input.text = line.Substring(start).Trim();
        else ((Text)part).text = line.Substring(start).Trim();
    }
}
