// The start: does what Unity does for the client in src/. It starts the game server stand-in (unless
// GALNEVIO_SERVER names another server), loads the shell scene, runs the frames at about 60 per second and applies
// the input lines typed on standard input between frames, one per frame:
//   click <path>  rclick <path>  type <path> <text>  toggle <path>  key <KeyCode>  wait <seconds>  show [<path>]  quit
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            GameServer.Server server = null;
            string host = Environment.GetEnvironmentVariable("GALNEVIO_SERVER");
            if (string.IsNullOrEmpty(host) || host == "127.0.0.1")
            {
                Environment.SetEnvironmentVariable("GALNEVIO_SERVER", "127.0.0.1");
                server = new GameServer.Server();
                server.Start();
            }
            Start();

            ConcurrentQueue<string> input = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    input.Enqueue(line);
                }
                input.Enqueue(null);
            }) { IsBackground = true }.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double resume = 0;
            while (!Engine.QuitRequested)
            {
                if (clock.Elapsed.TotalSeconds >= resume && input.TryDequeue(out string command))
                {
                    resume = clock.Elapsed.TotalSeconds + (command == null ? Quit() : Execute(command, Console.Out));
                }
                double next = clock.Elapsed.TotalSeconds + 1.0 / 60;
                Engine.RunFrame();
                int sleep = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
                if (sleep > 0)
                {
                    Thread.Sleep(sleep);
                }
            }
            server?.Stop();
        }

        /// <summary>Player settings, the scenes, and the first scene loaded, as the player starts.</summary>
        public static void Start()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TEMP")))
            {
                // as Windows, where TEMP names the user's temporary folder (the update dialog saves the installer there)
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
            }
            Scenes.Register();
            SceneManager.LoadScene(Scenes.Login);
        }

        /// <summary>Applies one input line; returns how long to keep running frames before the next one (wait).</summary>
        public static float Execute(string line, TextWriter output)
        {
            string[] parts = line.TrimStart().Split(' ', 3);
            string path = parts.Length > 1 ? parts[1] : string.Empty;
            try
            {
                switch (parts[0])
                {
                    case "click":
                    case "rclick":
                        // as Unity's event system: every click handler on the object gets a left (or right) click
                        GameObject go = Find<Transform>(path, output)?.gameObject;
                        if (go != null && go.GetComponent<Selectable>() is Selectable s && !s.interactable)
                        {
                            output.WriteLine(path + " is not interactable");
                        }
                        else if (go != null)
                        {
                            foreach (IPointerClickHandler handler in go.GetComponentsInChildren<IPointerClickHandler>())
                            {
                                if (((Component)handler).gameObject == go)
                                {
                                    handler.OnPointerClick(Click(parts[0] == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right));
                                }
                            }
                        }
                        break;
                    case "type":
                        InputField field = Find<InputField>(path, output);
                        if (field != null && !field.interactable)
                        {
                            output.WriteLine(path + " is not interactable");
                        }
                        else if (field != null)
                        {
                            field.text = parts.Length > 2 ? parts[2] : string.Empty;
                        }
                        break;
                    case "toggle":
                        Find<Toggle>(path, output)?.OnPointerClick(Click(PointerEventData.InputButton.Left));
                        break;
                    case "key":
                        Engine.PressKey(Enum.Parse<KeyCode>(path, true));
                        break;
                    case "wait":
                        return float.Parse(path, System.Globalization.CultureInfo.InvariantCulture);
                    case "show":
                        Transform under = path.Length > 0 ? Find<Transform>(path, output) : null;
                        if (path.Length == 0 || under != null)
                        {
                            Show(output, under);
                        }
                        break;
                    case "quit":
                        return Quit();
                    case "":
                        break;
                    default:
                        output.WriteLine("commands: click <path>, rclick <path>, type <path> <text>, toggle <path>, key <KeyCode>, wait <seconds>, show [<path>], quit");
                        break;
                }
            }
            catch (Exception e)
            {
                // as Unity, an exception in a handler is logged and the frames go on
                UnityEngine.Debug.LogException(e);
            }
            return 0;
        }

        static float Quit()
        {
            Application.Quit();
            return 0;
        }

        static PointerEventData Click(PointerEventData.InputButton button)
        {
            return new PointerEventData(EventSystem.current) { button = button };
        }

        static T Find<T>(string path, TextWriter output) where T : class
        {
            GameObject go = GameObject.Find(path);
            T found = go != null ? go.GetComponent<T>() : null;
            if (found == null)
            {
                output.WriteLine(go == null ? "no active object at " + path : path + " has no " + typeof(T).Name);
            }
            return found;
        }

        /// <summary>The screen as text (or what lies under one object): each active Text, InputField and Toggle with its path, one per line.</summary>
        public static void Show(TextWriter output, Transform under = null)
        {
            foreach (UIBehaviour c in UnityEngine.Object.FindObjectsOfType<UIBehaviour>())
            {
                if (!c.enabled || under != null && !IsUnder(c.transform, under))
                {
                    continue;
                }
                string shown = c is Text text ? "\"" + Escape(text.text) + "\""
                    : c is InputField field ? "input \"" + Escape(field.text) + "\""
                    : c is Toggle toggle ? "toggle " + (toggle.isOn ? "on" : "off")
                    : null;
                if (shown != null)
                {
                    output.WriteLine(PathOf(c.transform) + ": " + shown);
                }
            }
        }

        static bool IsUnder(Transform t, Transform ancestor)
        {
            return t == ancestor || t.parent != null && IsUnder(t.parent, ancestor);
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
