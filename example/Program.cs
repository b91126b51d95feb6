// The host: does Unity's part. It loads the scene through the engine stand-in, then reads the user's
// commands from standard input, one a line, until the input ends or the program quits:
//   frames N | call PATH Component.Method [ARG] | click PATH | drag PATH X Y | key NAME | show PATH
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Start()
    {
        Engine.Reset();
        AtlasScene.Build();
        Engine.Load();
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string Join(int from, int to) => string.Join(" ", words[from..to]);
        GameObject Find(string path) => Engine.Find(path) ?? throw new ArgumentException("no object " + path);
        float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
                    Engine.Frame();
                return;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                return;
            case "show":
                Show(Find(Join(1, words.Length)));
                return;
            case "click":
                var clicked = Find(Join(1, words.Length));
                var click = new PointerEventData { position = ScreenPoint(clicked) };
                Send<IPointerClickHandler>(clicked, h => h.OnPointerClick(click));
                break;
            case "drag":
                Drag(Find(Join(1, words.Length - 2)), Number(words[^2]), Number(words[^1]));
                break;
            case "call":
                int method = Array.FindIndex(words, 2, w => Regex.IsMatch(w, @"^\w+\.\w+$"));
                Call(Find(Join(1, method)), words[method], Join(method + 1, words.Length), Find);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Engine.EndFrame();
    }

    // What a button in the scene does: calls a public method with no argument or one.
    static void Call(GameObject target, string componentMethod, string arg, Func<string, GameObject> find)
    {
        string[] names = componentMethod.Split('.');
        var component = target.GetComponents<Component>().First(c => c.GetType().Name == names[0]);
        var method = component.GetType().GetMethods().First(m => m.Name == names[1] && m.GetParameters().Length == (arg == "" ? 0 : 1));
        Type type = method.GetParameters().FirstOrDefault()?.ParameterType;
        object value = type == null ? null : type.IsEnum ? Enum.Parse(type, arg) : type == typeof(GameObject) ? find(arg) : arg;
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, type == null ? null : new[] { value }, null);
    }

    // Press on the object's screen point, drag to (x, y), release.
    static void Drag(GameObject target, float x, float y)
    {
        var data = new PointerEventData { position = ScreenPoint(target) };
        Input.mousePosition = new Vector3(data.position.x, data.position.y, 0);
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
        data.position = new Vector2(x, y);
        Input.mousePosition = new Vector3(x, y, 0);
        Send<IDragHandler>(target, h => h.OnDrag(data));
        Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
    }

    // User interface objects sit at their screen point.
    static Vector2 ScreenPoint(GameObject target) => new Vector2(target.transform.position.x, target.transform.position.y);

    // As the event system does: to the handlers of the first object up the hierarchy that has one.
    static void Send<T>(GameObject target, Action<T> handle)
    {
        for (var t = target.transform; t != null; t = t.parent)
        {
            var handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length > 0)
            {
                foreach (var handler in handlers)
                    handle(handler);
                return;
            }
        }
    }

    static void Show(GameObject target)
    {
        var t = target.transform;
        Console.WriteLine($"{target.name}: active {target.activeSelf}, position {t.position}, euler {t.eulerAngles}, scale {t.localScale}");
        string text = target.GetComponent<Text>()?.text ?? target.GetComponent<TextMesh>()?.text ?? target.GetComponent<GUIText>()?.text;
        if (text != null)
            Console.WriteLine("  text: " + text);
        if (target.GetComponent<Image>() is Image image)
            Console.WriteLine($"  colour: {image.color}, sprite: {image.sprite?.name}");
        Console.WriteLine("  children: " + string.Join(", ", t.Cast<Transform>().Select(c => c.name)));
    }
}
