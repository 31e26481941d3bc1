/*
 * Replays a text script against the VN scene and prints the screen after each line. VNScene.Load
 * builds and starts the scene once. Each line is then split into words and either run as a wait or
 * passed to Set or Call, followed by one frame. Set and Call both return false when nothing
 * matches. Print lists the live objects after that frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// The start: does the engine's part for the VN scene. Each line of standard input calls a public
// method of a live component ("StartSentence "Hello there" Alex"), moves a slider or switches a
// toggle ("set Slot2 true"), or runs the frames for a while ("wait 2"); every other line runs one
// frame. The screen, each active object with what it shows, is printed after each line.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
VNScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    // A quoted run becomes one word without its quotes, and anything else splits on whitespace:
    // StartSentence "Hello there" Alex gives StartSentence, Hello there and Alex, and "" gives an
    // empty word.
    string[] words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
    try
    {
        // A lone wait with no time is not treated as a wait: it falls through to Call as a method
        // named wait with no arguments.
        if (words.Length > 1 && words[0] == "wait")
        {
            // With frames of 0.02 seconds, wait 2 runs Math.Round(2 / 0.02) = 100 frames, and wait
            // 0 still runs one.
            Engine.Run(float.Parse(words[1]));
        }
        else
        {
            if (words.Length > 0 && !(words[0] == "set" ? Set(words) : Call(words)))
            {
                Console.WriteLine("Nothing known as: " + line);
            }
            // Skipped when Set or Call throws, so a failed command advances no frame, though Print
            // still runs.
            Engine.Run(0f);
        }
    }
    catch (Exception e)
    {
        // MethodInfo.Invoke wraps the called method's exception in a TargetInvocationException, so
        // the inner one carries the message, while parse errors from Set arrive unwrapped.
        Console.WriteLine("Exception: " + (e.InnerException ?? e).Message);
    }
    Print();
}

// Needs exactly three words: set, a name and a value. On the first active object with that name, a
// Slider is preferred to a Toggle, and a value that doesn't parse throws for the loop to report.
static bool Set(string[] words)
{
    GameObject target = words.Length == 3 ? GameObject.Find(words[1]) : null;
    if (target != null && target.GetComponent<Slider>() is Slider slider)
    {
        slider.value = float.Parse(words[2]);
    }
    else if (target != null && target.GetComponent<Toggle>() is Toggle toggle)
    {
        toggle.isOn = bool.Parse(words[2]);
    }
    else
    {
        return false;
    }
    return true;
}

// Invokes the first public method, searching oldest object first, whose name and parameter count
// fit, so only one behaviour hears it. Words are converted with Convert.ChangeType under the
// invariant culture set at the start: "0.5" becomes a float.
static bool Call(string[] words)
{
    foreach (MonoBehaviour behaviour in Engine.SceneObjects().SelectMany(go => go.GetComponents<MonoBehaviour>()))
    {
        MethodInfo method = behaviour.GetType().GetMethods().FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1);
        if (method != null)
        {
            method.Invoke(behaviour, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray());
            return true;
        }
    }
    return false;
}

// Indents two spaces per ancestor, so a slot under the save panel starts with four spaces. Line
// breaks in text show as /, and numbers show with at most two decimals.
static void Print()
{
    foreach (GameObject go in Engine.SceneObjects())
    {
        string shown = "  " + go.name + ":";
        for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
        {
            shown = "  " + shown;
        }
        if (go.GetComponent<Text>() is Text text && text.text != "")
        {
            shown += " \"" + text.text.Replace("\n", "/") + "\"";
        }
        if (go.GetComponent<Image>() is Image image)
        {
            shown += " sprite " + (image.sprite != null ? image.sprite.name : "-");
        }
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        {
            shown += $" sprite {(sprite.sprite != null ? sprite.sprite.name : "-")} alpha {sprite.color.a:0.##}";
        }
        if (go.GetComponent<TweenMove>() != null)
        {
            shown += $" x {go.transform.position.x:0.##} scale {go.transform.localScale.x:0.##}";
        }
        foreach (Tween tween in go.GetComponents<Tween>().Where(tween => tween.enabled))
        {
            shown += " " + tween.GetType().Name + " running";
        }
        if (go.GetComponent<Slider>() is Slider slider)
        {
            shown += $" {slider.value:0.##}";
        }
        if (go.GetComponent<Toggle>() is Toggle toggle)
        {
            shown += toggle.isOn ? " on" : " off";
        }
        foreach (AudioSource source in go.GetComponents<AudioSource>())
        {
            shown += $" volume {source.volume:0.##}";
        }
        Console.WriteLine(shown);
    }
    Console.WriteLine("  full screen: " + Screen.fullScreen);
}
