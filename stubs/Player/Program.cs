// The console host: does the engine's part, boots the game assembly and plays commands from a file or stdin.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

static class Program
{
    static Assembly game;

    static int Main(string[] args)
    {
        string data = null, file = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
            else file = args[i];
        }
        // Unlike Unity's fixed per-app persistentDataPath, a run without --data gets a new
        // temporary folder, so saved data does not carry over to the next run.
        data ??= Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.streamingAssetsPath = AppContext.BaseDirectory;
        game = Assembly.Load("Game");
        Engine.Boot(game);
        var input = file == null ? Console.In : new StreamReader(file);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.Out.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.Out.WriteLine("! " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
        }
        foreach (var b in Engine.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).ToList())
            Messages.Send(b, "OnApplicationQuit");
        PlayerPrefs.Flush();
        return 0;
    }

    static void Run(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string Rest(int from) => string.Join(" ", parts.Skip(from));
        switch (parts[0])
        {
            case "wait": Engine.RunSeconds(Float(parts[1])); break;
            case "frames": Engine.Step(int.Parse(parts[1])); break;
            case "screen": Screen(parts.Length > 1 ? Need(parts[1]) : null); break;
            case "click": Click(Need(parts[1])); break;
            case "type":
                var field = Need(parts[1]).GetComponent<InputField>();
                field.text = Rest(2);
                // Assigning text does not raise onEndEdit in Unity's InputField, so the command
                // invokes it itself, as ending an edit would.
                field.onEndEdit.Invoke(field.text);
                break;
            case "toggle": Need(parts[1]).GetComponent<Toggle>().isOn = parts[2] == "on"; break;
            case "slide": Need(parts[1]).GetComponent<Slider>().value = Float(parts[2]); break;
            case "drag":
                var go = Need(parts[1]);
                var e = new PointerEventData { position = new Vector2(Float(parts[2]), Float(parts[3])) };
                foreach (var m in new[] { "OnPointerDown", "OnBeginDrag", "OnDrag" }) SendAll(go, m, e);
                break;
            case "release":
                foreach (var m in new[] { "OnEndDrag", "OnPointerUp" }) SendAll(Need(parts[1]), m, new PointerEventData());
                break;
            case "call": Call(Need(parts[1]), parts[2], parts.Skip(3).ToArray()); break;
            case "add": Console.Out.WriteLine("added " + Create(parts[1]).AddComponent(FindType(parts[2])).GetType().Name); break;
            default: throw new InvalidOperationException("unknown command " + parts[0]);
        }
    }

    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Need(string path) => Engine.Find(path) ?? throw new InvalidOperationException("no object at " + path);

    /// <summary>The object at the path, made with its missing parents when absent (what a scene would hold).</summary>
    static GameObject Create(string path)
    {
        var found = Engine.Find(path);
        if (found) return found;
        var cut = path.LastIndexOf('/');
        var go = new GameObject(path.Substring(cut + 1));
        if (cut > 0) go.transform.SetParent(Create(path.Substring(0, cut)).transform, false);
        return go;
    }

    static Type FindType(string name)
        => game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
            .FirstOrDefault(t => t.Name == name || t.FullName == name) ?? throw new InvalidOperationException("no type " + name);

    static void SendAll(GameObject go, string message, object arg)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>()) Messages.Send(c, message, arg);
    }

    static void Click(GameObject go)
    {
        if (!go.activeInHierarchy) throw new InvalidOperationException(go.name + " is not shown");
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        // Unlike a Unity pointer click, which reaches onClick through the EventSystem's raycast,
        // this invokes it directly after its own shown and interactable checks, so nothing drawn
        // over the object can block it.
        if (button != null && button.IsInteractable()) button.onClick.Invoke();
        else if (toggle != null && toggle.IsInteractable()) toggle.isOn = !toggle.isOn;
        else if (button != null || toggle != null) throw new InvalidOperationException(go.name + " cannot be pressed");
        SendAll(go, "OnPointerClick", new PointerEventData());
    }

    static void Call(GameObject go, string typeAndMethod, string[] args)
    {
        var dot = typeAndMethod.LastIndexOf('.');
        var type = FindType(typeAndMethod.Substring(0, dot));
        var target = go.GetComponent(type) ?? throw new InvalidOperationException("no " + type.Name + " on " + go.name);
        var member = typeAndMethod.Substring(dot + 1);
        var field = type.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var property = type.GetProperty(member);
        var valueType = field?.FieldType ?? property?.PropertyType;
        // Unlike the inspector, which sets only serialized fields, any instance field found here,
        // public or private, is assigned when given one value or an array; otherwise a method with
        // that many parameters is called.
        if ((field != null || property?.SetMethod != null) && (args.Length == 1 || valueType.IsArray))
        {
            // a serialized value (or the object's tag), set as the inspector does
            var value = valueType.IsArray ? Values(valueType.GetElementType(), args) : Value(valueType, args[0]);
            if (field != null) field.SetValue(target, value); else property.SetValue(target, value);
            return;
        }
        var method = type.GetMethods().First(m => m.Name == member && m.GetParameters().Length == args.Length);
        var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        var result = method.Invoke(target, values);
        if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
        else if (method.ReturnType != typeof(void)) Console.Out.WriteLine("= " + result);
    }

    /// <summary>An inspector value from text: an enum by name, a vector as x,y,z, an object or its component by path, else converted.</summary>
    static object Value(Type type, string text)
        => type.IsEnum ? Enum.Parse(type, text)
            : type == typeof(Vector3) ? Vector(text)
            : type == typeof(GameObject) ? Need(text)
            : typeof(Component).IsAssignableFrom(type) ? Need(text).GetComponent(type) ?? throw new InvalidOperationException("no " + type.Name + " on " + text)
            : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    static Vector3 Vector(string text)
    {
        var v = text.Split(',').Select(Float).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }

    /// <summary>An inspector array: one element a word.</summary>
    static Array Values(Type element, string[] texts)
    {
        var array = Array.CreateInstance(element, texts.Length);
        for (int i = 0; i < texts.Length; i++) array.SetValue(Value(element, texts[i]), i);
        return array;
    }

    static void Screen(GameObject only)
    {
        var roots = only != null ? new[] { only } : Engine.Roots.ToArray();
        foreach (var r in roots) Print(r.transform, 0);
    }

    static void Print(Transform t, int depth)
    {
        var go = t.gameObject;
        if (!go.activeInHierarchy) return;
        var sb = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
        var scripts = go.GetComponents<MonoBehaviour>().Where(c => c.GetType().Assembly == game).Select(c => c.GetType().Name).ToList();
        if (scripts.Count > 0) sb.Append(" [").Append(string.Join(", ", scripts)).Append(']');
        foreach (var c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text x: sb.Append($" text=\"{x.text}\" color={x.color}"); break;
                case TMPro.TextMeshProUGUI x: sb.Append($" text=\"{x.text}\""); break;
                case Image x: sb.Append($" image fill={x.fillAmount:0.00} color={x.color}"); break;
                case Button x: sb.Append(x.IsInteractable() ? " button" : " button(disabled)"); break;
                case Toggle x: sb.Append(x.isOn ? " toggle=on" : " toggle=off").Append(x.IsInteractable() ? "" : "(disabled)"); break;
                case Slider x: sb.Append($" slider={x.value:0.###}"); break;
                case InputField x: sb.Append($" input=\"{x.text}\""); break;
            }
        }
        Console.Out.WriteLine(sb.ToString());
        foreach (var child in t.Children.ToList()) Print(child, depth + 1);
    }
}
