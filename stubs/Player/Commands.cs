// Stand-in for the Unity player's input: one typed command a line, each running one frame of 0.1 s of
// simulated time (show, type, click, call, key, wait, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        public const float FrameSeconds = 0.1f;

        /// <summary>Runs one command line and returns what it prints.</summary>
        public static string Run(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string rest = parts.Length > 1 ? parts[1] : "";
            string output = "";
            switch (parts[0])
            {
                case "show": output = Show(); break;
                case "type": Type(rest); break;
                case "click": Click(Shown(rest.Trim())); break;
                case "call": Call(rest); break;
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest.Trim(), true)); break;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "";
                case "quit": Application.Quit(); return "";
                default: throw new ArgumentException("unknown command: " + parts[0]);
            }
            Runtime.Frame(FrameSeconds);
            return output;
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Runtime.Frame(FrameSeconds);
        }

        /// <summary>The scene name, then every active text that is not empty as "object: text".</summary>
        public static string Show()
        {
            var sb = new StringBuilder(Runtime.ActiveScene + Environment.NewLine);
            foreach (var go in Runtime.Objects.Where(g => g.activeInHierarchy).ToList())
            {
                string text = null;
                if (go.GetComponent<InputField>() is InputField input) text = input.text;
                else if (go.GetComponent<TMP_InputField>() is TMP_InputField tmp) text = tmp.text;
                else if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) text = string.Join(" | ", dropdown.options.Select(o => o.text)) + (dropdown.options.Count > 0 ? " [" + dropdown.options[dropdown.value].text + "]" : "");
                else if (go.GetComponent<Text>() is Text label)
                {
                    var owner = go.transform.parent?.GetComponent<InputField>();
                    if (owner != null && owner.placeholder == label && owner.text != "") continue;
                    text = label.text;
                }
                else if (go.GetComponent<Toggle>() is Toggle toggle) text = toggle.isOn ? "[x]" : "[ ]";
                else if (go.GetComponent<ToggleButton>() is ToggleButton button) text = button.IsOn ? "ON" : "OFF";
                if (!string.IsNullOrEmpty(text)) sb.AppendLine(Label(go) + ": " + text.Replace(Environment.NewLine, " / "));
            }
            return sb.ToString();
        }

        /// <summary>The object's name, led by its parents' names as far as needed to tell it from others.</summary>
        private static string Label(GameObject go)
        {
            string path = go.name;
            var node = go.transform;
            while (node.parent != null && Runtime.Objects.Count(g => g != null && g.activeInHierarchy && EndsWith(g, path)) > 1)
            {
                node = node.parent;
                path = node.gameObject.name + "/" + path;
            }
            return path;
        }

        private static bool EndsWith(GameObject go, string path)
        {
            var t = go.transform;
            var parts = path.Split('/');
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.gameObject.name != parts[i]) return false;
            }
            return true;
        }

        /// <summary>An active object by name, or by a path "Parent/Child" where names repeat.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            var candidates = Runtime.Objects.Where(g => g != null && g.name == parts[parts.Length - 1]);
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                int depth = parts.Length - 1 - i;
                string parent = parts[i];
                candidates = candidates.Where(g => Ancestor(g, depth)?.name == parent);
            }
            var list = candidates.ToList();
            return list.FirstOrDefault(g => g.activeInHierarchy) ?? list.FirstOrDefault() ?? throw new ArgumentException("no object named " + name);
        }

        /// <summary>An object found by Find that is shown, as only those can be clicked or typed into.</summary>
        private static GameObject Shown(string name)
        {
            var go = Find(name);
            return go.activeInHierarchy ? go : throw new ArgumentException(name + " is not shown");
        }

        private static GameObject Ancestor(GameObject go, int depth)
        {
            var t = go.transform;
            for (int i = 0; i < depth && t != null; i++) t = t.parent;
            return t?.gameObject;
        }

        private static void Type(string rest)
        {
            var parts = rest.Split(' ', 2);
            var go = Shown(parts[0]);
            string text = parts.Length > 1 ? parts[1] : "";
            EventSystem.current.SetSelectedGameObject(go);
            if (go.GetComponent<InputField>() is InputField input)
            {
                input.text = text;
                input.onEndEdit.Invoke(text);
            }
            else if (go.GetComponent<TMP_InputField>() is TMP_InputField tmp) tmp.text = text;
            else if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
            {
                int index = dropdown.options.FindIndex(o => o.text == text);
                dropdown.value = index >= 0 ? index : throw new ArgumentException(parts[0] + " has no option " + text);
            }
            else throw new ArgumentException(parts[0] + " takes no text");
        }

        /// <summary>Clicks as the EventSystem would: pointer handlers, then a button's onClick or a toggle's flip.</summary>
        public static void Click(GameObject go)
        {
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            EventSystem.current.SetSelectedGameObject(go);
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
            if (go.GetComponent<Button>() is Button button && button.interactable) button.onClick.Invoke();
            if (go.GetComponent<Toggle>() is Toggle toggle && toggle.interactable && !(toggle.isOn && toggle.group != null && !toggle.group.allowSwitchOff)) toggle.isOn = !toggle.isOn;
        }

        private static void Call(string rest)
        {
            var parts = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var names = parts[0].Split('.');
            string[] args = parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == names[0])
                ?? throw new ArgumentException("no active " + names[0]);
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
                ?? throw new ArgumentException("no method " + parts[0] + " taking " + args.Length + " argument(s)");
            var parameters = method.GetParameters();
            var values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            method.Invoke(target, values);
        }

        private static object Convert(string arg, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
            if (type == typeof(GameObject)) return Find(arg);
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            if (type == typeof(DateTime)) return DateTime.Parse(arg, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
    }
}
