/*
 * Drives the game from standard input: Main registers the scenes, Boot runs frames until build
 * index 1 is active, and each later line is split into words and handed to Do. Do has Read check
 * the words and look up the named objects first, so a malformed command fails before any game code
 * runs. What Read returns is the game part, which runs the action and then Step. Show, prefs and
 * ads act at once and return nothing to run, so no frame passes for them. Objects are found once
 * per command and captured by the returned action.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads scene 0, runs frames until the menu is up, then reads commands, one a
/// line, until quit or the end of input. Each command that runs game code is followed by a frame,
/// and by one more when that frame loaded a scene.
/// </summary>
public class Host
{
    public static void Main()
    {
        Scenes.Register();
        Host host = new Host();
        host.Boot();
        string line;
        // The quit word is compared after trimming, so " quit " also ends the loop; Do splits the
        // line on its own.
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            host.Do(line);
        }
    }

    public void Boot()
    {
        SceneManager.LoadScene(0);
        // At most 600 frames wait for the menu at build index 1; if it never comes, Boot goes on
        // and commands still run. The extra frame after the loop lets the menu's objects start
        // before the first command.
        for (int n = 0; n < 600 && SceneManager.GetActiveScene().buildIndex != 1; n++)
        {
            Engine.Frame();
        }
        Engine.Frame();
    }

    /// <summary>An active object of that name, else an inactive one.</summary>
    public static GameObject Find(string name)
    {
        // All matches are collected first so that an active object wins over an inactive one of
        // the same name made earlier; null when nothing matches.
        GameObject[] all = Engine.Objects.Where(g => g.name == name).ToArray();
        return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
    }

    public void Do(string line)
    {
        // RemoveEmptyEntries makes runs of spaces act as one, so a blank line gives no words and
        // is ignored.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        Action game;
        // Read parses every number, key name and object before anything runs. Too few words throw
        // IndexOutOfRangeException, a bad number FormatException, and an unknown key name
        // ArgumentException; each is reported as bad arguments, and nothing is run.
        try
        {
            game = Read(w);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("bad arguments: " + line);
            return;
        }
        // An exception thrown by the game's code is shown as Unity's console shows it, and the host goes on.
        try
        {
            // game is null when Read printed its own message or the command already acted.
            game?.Invoke();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().FullName + ": " + e.Message);
        }
    }

    /// <summary>Reads the command's own arguments; returns its game part, or null when there is none.</summary>
    Action Read(string[] w)
    {
        // These five name no object and are handled by Global.
        if (w[0] == "frames" || w[0] == "load" || w[0] == "key" || w[0] == "ads" || w[0] == "prefs")
        {
            return Global(w);
        }
        if (Array.IndexOf(new[] { "show", "click", "press", "release", "touch", "leave", "enter", "exit", "move" }, w[0]) < 0)
        {
            Console.WriteLine("unknown command: " + w[0]);
            return null;
        }
        // A pair command needs a second object name in w[2]; touch also needs a speed in w[3].
        bool pair = Array.IndexOf(new[] { "touch", "leave", "enter", "exit" }, w[0]) >= 0;
        GameObject go = Find(w[1]);
        GameObject other = pair ? Find(w[2]) : null;
        if (go == null || (pair && other == null))
        {
            Console.WriteLine("no object named " + (go == null ? w[1] : w[2]));
            return null;
        }
        // show reports and move places any object, active or not. Every other command refuses an
        // object whose hierarchy is inactive, such as a button under a closed panel.
        if (w[0] != "show" && w[0] != "move" && !go.activeInHierarchy)
        {
            Console.WriteLine(go.name + " is not active");
            return null;
        }
        Action act;
        switch (w[0])
        {
            // show prints at once and returns null, so no frame runs after it.
            case "show":
                Show(go);
                return null;
            case "click":
                act = () => Click(go);
                break;
            case "press":
                act = () =>
                {
                    foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
                    {
                        h.OnPointerDown(new PointerEventData());
                    }
                };
                break;
            case "release":
                act = () =>
                {
                    foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>())
                    {
                        h.OnPointerUp(new PointerEventData());
                    }
                };
                break;
            case "touch":
                // The speed is parsed here, so a bad number is caught as bad arguments; leave
                // always passes 0.
                float speed = float.Parse(w[3]);
                act = () => Engine.Collide("OnCollisionEnter2D", go, other, speed);
                break;
            case "leave":
                act = () => Engine.Collide("OnCollisionExit2D", go, other, 0);
                break;
            case "enter":
                act = () => Engine.Trigger("OnTriggerEnter2D", go, other);
                break;
            case "exit":
                act = () => Engine.Trigger("OnTriggerExit2D", go, other);
                break;
            default:
                // move name x y sets the world position from w[2] and w[3].
                Vector3 at = new Vector3(float.Parse(w[2]), float.Parse(w[3]));
                act = () => go.transform.position = at;
                break;
        }
        // Each object command ends with Step, so its effects have had a frame before the next line
        // is read.
        return () =>
        {
            act();
            Step();
        };
    }

    /// <summary>One frame, and one more when it loaded a scene, so that the scene has started.</summary>
    static void Step()
    {
        // The load counter is compared across the frame; e.g. a click that loads a scene bumps it,
        // and the second frame lets that scene start.
        int loads = Engine.sceneLoads;
        Engine.Frame();
        if (Engine.sceneLoads != loads)
        {
            Engine.Frame();
        }
    }

    Action Global(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                int count = int.Parse(w[1]);
                // frames N runs N frames without Step's extra frame for a scene load.
                return () => Engine.Frames(count);
            case "load":
                // Build indices 6 and up are levels, except 69. So load 5 always runs, while load
                // 6 or load 68 at GameMode 0 is refused.
                int index = int.Parse(w[1]);
                // A level at GameMode 0 never lets its fan's sound loop wait (Fan.Sound).
                if (index >= 6 && index != 69 && PlayerPrefs.GetInt("GameMode") == 0)
                {
                    Console.WriteLine("a level needs a GameMode: Continue, a trial or Endless sets one");
                    return null;
                }
                return () =>
                {
                    SceneManager.LoadScene(index);
                    Step();
                };
            case "key":
                // The key name ignores case. Only a third word of exactly down presses the key;
                // any other word releases it. A missing third word is a bad argument.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                bool down = w[2] == "down";
                return () =>
                {
                    Input.SetKey(key, down);
                    Step();
                };
            case "prefs":
                // Every stored key is listed with its value at once, and no frame runs.
                foreach (string name in PlayerPrefs.Keys)
                {
                    Console.WriteLine(name + " = " + PlayerPrefs.Show(name));
                }
                return null;
            default:
                // Only ads reaches here, since Read sends no other word to Global.
                Ads(w[1]);
                return null;
        }
    }

    /// <summary>What the ad stand-ins answer from now on.</summary>
    public static void Ads(string answer)
    {
        // Worked through: none makes Advertisement unready and AdMob loads fail. admob leaves
        // Advertisement unready but rewards through AdMob. finished is ready and rewarded. skipped
        // and failed are ready with that result and no reward. Any other word is ready, Finished,
        // with no reward.
        Advertisement.ready = answer != "none" && answer != "admob";
        Advertisement.answer = answer == "skipped" ? ShowResult.Skipped : answer == "failed" ? ShowResult.Failed : ShowResult.Finished;
        GoogleMobileAds.Api.MobileAds.loadsFail = answer == "none";
        GoogleMobileAds.Api.MobileAds.rewarded = answer == "finished" || answer == "admob";
    }

    static void Click(GameObject go)
    {
        // A click calls the onClick listeners directly, with no frame in between, and only on an
        // enabled Button.
        Button button = go.GetComponent<Button>();
        if (button == null || !button.enabled)
        {
            Console.WriteLine(go.name + (button == null ? " is not a button" : " does not answer"));
            return;
        }
        button.onClick.Invoke();
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position + " tag " + go.tag + " layer " + go.layer);
        // Transform is left out since the first line already shows the position. Every other
        // component lists its public instance fields.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Format(f.GetValue(c)));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
        }
    }

    static string Format(object value)
    {
        // Unity objects print by name, and one that compares equal to null prints null.
        // Collections print only their count, e.g. a list of 5 sprites shows [5].
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        if (value is ICollection list && !(value is string))
        {
            return "[" + list.Count + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
