using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;

namespace Example
{
    /// <summary>
    /// The player's commands: touches, dropdown choices, time passing, the app leaving and coming
    /// back, the back key, and a look at the screen. Each prints to Runtime.Out.
    /// </summary>
    public static class Commands
    {
        static readonly FieldInfo ViewObject = typeof(ViewMono).GetField("ViewObject", BindingFlags.Instance | BindingFlags.NonPublic);

        public static void Run(string line)
        {
            line = line.Trim();
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (w[0])
            {
                case "click" when w.Length == 2:
                    Button button = Resolve<Button>(w[1], "button");
                    if (button != null)
                    {
                        button.onClick.Invoke();
                        Runtime.Frame();
                    }
                    break;
                case "down" when w.Length == 2:
                case "up" when w.Length == 2:
                    Button pressed = Resolve<Button>(w[1], "button");
                    if (pressed != null)
                    {
                        Press(pressed.gameObject, w[0] == "down");
                        Runtime.Frame();
                    }
                    break;
                case "pick" when w.Length == 3:
                    Dropdown drop = Resolve<Dropdown>(w[1], "dropdown");
                    int option = int.Parse(w[2], CultureInfo.InvariantCulture);
                    if (drop != null && (option < 0 || option >= drop.options.Count))
                    {
                        Print("no such option: " + w[1] + " " + option);
                    }
                    else if (drop != null)
                    {
                        drop.value = option;
                        Runtime.Frame();
                    }
                    break;
                case "wait" when w.Length == 2:
                    Runtime.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                    break;
                case "pause" when w.Length == 1:
                case "resume" when w.Length == 1:
                    Runtime.ApplicationPause(w[0] == "pause");
                    Runtime.Frame();
                    break;
                case "back" when w.Length == 1:
                    Runtime.PressBack();
                    Runtime.Frame();
                    break;
                case "screen" when w.Length == 1:
                    Runtime.Out.Write(Screen());
                    break;
                default:
                    Print("unknown command: " + line);
                    break;
            }
        }

        /// <summary>Each shown view (its panel active): its visible texts, buttons and other images, in hierarchy order.</summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in Runtime.RootObjects.ToList())
            {
                ViewMono view = root.GetComponent<ViewMono>();
                GameObject panel = view == null ? null : (GameObject)ViewObject.GetValue(view);
                if (panel == null || !panel.activeInHierarchy)
                {
                    continue;
                }
                List<string> buttons = new List<string>();
                List<string> images = new List<string>();
                screen.AppendLine("[" + root.name + "]");
                Visit(root.transform, screen, buttons, images);
                if (buttons.Count > 0)
                {
                    screen.AppendLine("  buttons: " + string.Join(" ", buttons));
                }
                if (images.Count > 0)
                {
                    screen.AppendLine("  images: " + string.Join(" ", images));
                }
            }
            return screen.ToString();
        }

        static void Visit(Transform t, StringBuilder screen, List<string> buttons, List<string> images)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            Text text = t.GetComponent<Text>();
            if (text != null)
            {
                screen.AppendLine("  " + t.name + " = " + text.text);
            }
            if (t.GetComponent<Button>() != null)
            {
                buttons.Add(t.name);
            }
            else if (t.GetComponent<Image>() != null)
            {
                images.Add(t.name);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Visit(t.GetChild(i), screen, buttons, images);
            }
        }

        /// <summary>A press or release, as the event system passes it to the object's pointer handlers.</summary>
        static void Press(GameObject go, bool down)
        {
            PointerEventData data = new PointerEventData();
            if (down)
            {
                foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(data);
                }
            }
            else
            {
                foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
                {
                    handler.OnPointerUp(data);
                }
            }
        }

        /// <summary>The component named by spec, or null after saying why there is none to use.</summary>
        static T Resolve<T>(string spec, string kind) where T : Selectable
        {
            List<T> found = Matches<T>(spec);
            if (found.Count == 0)
            {
                Print("no such " + kind + ": " + spec);
                return null;
            }
            if (found.Count > 1 && !spec.Contains('/'))
            {
                Print("ambiguous: " + string.Join(" ", found.Select(c => RootOf(c.transform).name + "/" + c.name)));
                return null;
            }
            return found[0];
        }

        /// <summary>The components of that name active in the hierarchy, under the root object named View if spec is "View/name".</summary>
        static List<T> Matches<T>(string spec) where T : Component
        {
            int slash = spec.IndexOf('/');
            string view = slash < 0 ? null : spec.Substring(0, slash);
            string name = spec.Substring(slash + 1);
            return Runtime.RootObjects.ToList()
                .Where(root => view == null || root.name == view)
                .SelectMany(root => root.GetComponentsInChildren<T>(true))
                .Where(c => c.name == name && c.gameObject.activeInHierarchy)
                .ToList();
        }

        static Transform RootOf(Transform t)
        {
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t;
        }

        static void Print(string text)
        {
            Runtime.Out.WriteLine(text);
        }
    }
}
