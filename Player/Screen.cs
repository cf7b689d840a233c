// The screen as a device: the user's lines in (taps and typing), what the screen shows out.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads lines on a background thread and applies them on the frame loop's thread, one at a time:
///   Script.Method [argument]  calls that public method on the active object holding the script, as the button,
///                             input field or toggle wired to it would (argument: string, int, float, bool or enum;
///                             "" is the empty string). The line waits (up to 20 s) until such an object has been on
///                             screen for a frame, as a user waits for the button to show. Name/Script.Method
///                             picks the object of that name where several hold the script (rows, slots, garages);
///                             a handler taking an event (PointerEventData, LeanFinger) gets a blank one.
///   wait seconds              keeps running frames.      key KeyCode   presses a key (e.g. Escape).
///   # ...                     a comment.
/// After the last line the frames run on for 2 s, then Finished is set.
/// Each frame it prints the texts that changed on screen, the panels the scripts showed or hid, and the gateway's ping answers.
/// </summary>
sealed class Screen
{
    const double LineTimeout = 20, Drain = 2;
    readonly ConcurrentQueue<string> m_Lines = new ConcurrentQueue<string>();
    readonly Action<string> m_Print;
    readonly System.Diagnostics.Stopwatch m_Clock = System.Diagnostics.Stopwatch.StartNew();
    volatile bool m_Eof;
    string m_Line; double m_LineSince, m_WaitUntil, m_EofAt = -1;
    MonoBehaviour m_Seen;
    readonly ConditionalWeakTable<Text, string> m_Shown = new ConditionalWeakTable<Text, string>();
    uint m_Ping;

    public bool Finished { get; private set; }
    double Now => m_Clock.Elapsed.TotalSeconds;

    public Screen(TextReader input, Action<string> print)
    {
        m_Print = print;
        new Thread(() =>
        {
            string l;
            while ((l = input.ReadLine()) != null) m_Lines.Enqueue(l.Trim());
            m_Eof = true;
        }) { IsBackground = true, Name = "stdin" }.Start();
    }

    public void Step()
    {
        ShowTexts();
        if (Now < m_WaitUntil) return;
        while (m_Line == null && m_Lines.TryDequeue(out var l))
            if (l != "" && !l.StartsWith("#")) { m_Line = l; m_LineSince = Now; m_Seen = null; }
        if (m_Line == null)
        {
            if (m_Eof && m_Lines.IsEmpty)
            {
                if (m_EofAt < 0) m_EofAt = Now;
                Finished = Now - m_EofAt >= Drain;
            }
            return;
        }
        if (Apply(m_Line)) m_Line = null;
        else if (Now - m_LineSince > LineTimeout) { m_Print("[screen] nothing on screen for: " + m_Line + " (skipped)"); m_Line = null; }
    }

    /// <summary>True when the line is done (or can never be done).</summary>
    bool Apply(string line)
    {
        int sp = line.IndexOf(' ');
        string head = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? null : line.Substring(sp + 1).Trim();
        if (head == "wait")
        {
            m_WaitUntil = Now + double.Parse(arg, CultureInfo.InvariantCulture);
            m_Print("> " + line);
            return true;
        }
        if (head == "key")
        {
            m_Print("> " + line);
            Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
            return true;
        }
        int dot = head.LastIndexOf('.');
        if (dot < 0) { m_Print("[screen] not understood: " + line); return true; }
        string script = head.Substring(0, dot), method = head.Substring(dot + 1), name = null;
        int slash = script.LastIndexOf('/');
        if (slash >= 0) { name = script.Substring(0, slash); script = script.Substring(slash + 1); }
        var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.isActiveAndEnabled && Is(b.GetType(), script) && (name == null || b.name == name));
        // a script put on screen in this frame has not started yet: tap it on the next frame
        if (target == null || target != m_Seen) { m_Seen = target; return false; }
        var ms = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == method).ToArray();
        var m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? (arg == null ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsClass && x.GetParameters()[0].ParameterType != typeof(string)) : null);
        if (m == null) { m_Print("[screen] " + script + " has no public " + method + (arg == null ? "()" : "(argument)")); return true; }
        m_Print("> " + line);
        try
        {
            var p = m.GetParameters();
            object[] a = p.Length == 0 ? null : new[] { arg == null ? BlankEvent(p[0].ParameterType) : Convert(arg, p[0].ParameterType) };
            // typed into the input field the script sits on, then its end-edit event calls the method
            var field = target.GetComponent<InputField>();
            if (field != null && a?[0] is string typed) field.text = typed;
            m.Invoke(target, a);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
        {
            m_Print("[screen] bad argument for " + head + ": " + e.Message);
        }
        return true;
    }

    static bool Is(Type t, string name)
    {
        for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) if (t.Name == name) return true;
        return false;
    }

    /// <summary>The event a tap hands its handler: made with its plain constructor, or with null (no EventSystem).</summary>
    static object BlankEvent(Type t) =>
        t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : Activator.CreateInstance(t, new object[] { null });

    static object Convert(string arg, Type t)
    {
        if (arg == "\"\"") arg = "";
        if (t == typeof(string)) return arg;
        if (t.IsEnum) return Enum.Parse(t, arg);
        return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints every text on screen that changed since the last frame (rich-text tags left out), panels shown or hidden, ping answers.</summary>
    void ShowTexts()
    {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            string s = t.text;
            if (m_Shown.TryGetValue(t, out var old) && old == s) continue;
            m_Shown.Remove(t); m_Shown.Add(t, s);
            if (s != "") m_Print("[screen] " + t.name + ": " + Regex.Replace(s, "<[^>]*>", ""));
        }
        foreach (var w in Scenes.Watch)
            if (w.Go != null && w.Go.activeSelf != w.On)
            {
                w.On = !w.On;
                m_Print("[screen] " + (w.On ? "shown: " : "hidden: ") + w.Label);
            }
        if (PanelManage.m_PingCode != m_Ping)
        {
            m_Ping = PanelManage.m_PingCode;
            m_Print("[player] gateway answered the ping (server time " + m_Ping + ")");
        }
    }
}
