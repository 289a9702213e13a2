// The host's command interpreter: one command a line, printing what each does. The tests drive it
// the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HostSession
{
    private readonly TextWriter output;

    /// <summary>Extra commands a scene adds (the phone's part: push, link).</summary>
    public readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>>();

    private HostSession(TextWriter output) { this.output = output; }

    /// <summary>A fresh start of the app on this scene: no frame runs before the first wait.</summary>
    public static HostSession Start(string scene, HostOptions options, TextWriter output)
    {
        // The constructor only stores the writer, so a session exists only through Start, which
        // also takes over the engine's global hooks.
        HostSession session = new HostSession(output);
        // The frame loop is reset before any hook is set or any scene is built, so nothing queued
        // by an earlier session runs in this one.
        UnityEngine.PlayerLoop.Reset();
        // Every log line is routed through Print, so it lands in the same output stream as the
        // commands and stays in order with them.
        Debug.sink = line => session.Print(line);
        // Each clip start prints one line, such as "[audio] AudioManager plays music_button_common
        // (muted)", with the mark added only while the source is muted.
        AudioSource.onPlay = (source, clip) => session.Print("[audio] " + source.name + " plays " + clip.name + (source.mute ? " (muted)" : ""));
        // Scene definitions are registered before loading, and the one named by scene is returned;
        // the session is handed in so a scene can add entries to commands.
        SceneDef def = SceneDef.RegisterAll(scene, options, session);
        // LoadNow builds the scene under its engine name; the overall Start contract is that no
        // frame runs until a "wait" command.
        SceneManager.LoadNow(def.UnityName);
        return session;
    }

    /// <summary>
    /// Flushing after every line keeps the output complete even if the process stops in the middle
    /// of a command.
    /// </summary>
    public void Print(string line) { output.WriteLine(line); output.Flush(); }

    /// <summary>A delegate for a callback field: it prints its name and what it receives.</summary>
    public T Printer<T>(string label) where T : class { return (T)(object)MakePrinter(typeof(T), label); }

    /// <summary>
    /// Builds a delegate of any delegate type whose body calls PrintCallback with the label and
    /// every argument boxed into an object array; non-void delegates return their type's default
    /// value. Example: an Action&lt;int, List&lt;int&gt;&gt; labelled "sureBtnClickCallback" called
    /// with (2, [1, 3]) prints "[callback] sureBtnClickCallback(2, [1, 3])".
    /// </summary>
    public Delegate MakePrinter(Type delegateType, string label)
    {
        // A delegate type's Invoke method carries its exact signature, so its parameters and
        // return type define the lambda.
        MethodInfo invoke = delegateType.GetMethod("Invoke");
        // One expression parameter per delegate parameter, keeping the delegate's own parameter
        // names.
        ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        // PrintCallback must stay public: it is found by name through GetMethod, which without
        // binding flags sees public members only.
        Expression call = Expression.Call(Expression.Constant(this), typeof(HostSession).GetMethod("PrintCallback"),
            Expression.Constant(label),
            Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
        // A block whose last expression is default(T) makes the lambda return a value without
        // changing what gets printed.
        Expression body = invoke.ReturnType == typeof(void) ? call : Expression.Block(call, Expression.Default(invoke.ReturnType));
        // Compile turns the expression tree into a delegate of exactly delegateType, so it can be
        // assigned to a field of that type.
        return Expression.Lambda(delegateType, body, ps).Compile();
    }

    public void PrintCallback(string label, object[] args)
    {
        // Each argument goes through Format, so strings show quoted and engine objects show by
        // name.
        Print("[callback] " + label + "(" + string.Join(", ", args.Select(a => Format(a))) + ")");
    }

    /// <summary>
    /// Runs one command line: the first word picks the command, and everything after the first
    /// space, trimmed, is its argument.
    /// </summary>
    public void Run(string line)
    {
        line = line.Trim();
        // Blank lines and "#" comments are not echoed and do not end a frame.
        if (line.Length == 0 || line.StartsWith("#")) return;
        int sp = line.IndexOf(' ');
        // Example: "click Canvas/Sure" gives cmd "click" and rest "Canvas/Sure"; a lone "show"
        // gives an empty rest, which means the whole scene.
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        // The command is echoed before it runs, so its output and any error line follow it.
        Print("> " + line);
        try
        {
            switch (cmd)
            {
                // The five pointer commands share Pointer, and each lambda picks the interface
                // method to call on the handlers found.
                case "click": Pointer<IPointerClickHandler>(rest, (h, e) => h.OnPointerClick(e)); break;
                case "down": Pointer<IPointerDownHandler>(rest, (h, e) => h.OnPointerDown(e)); break;
                case "up": Pointer<IPointerUpHandler>(rest, (h, e) => h.OnPointerUp(e)); break;
                case "enter": Pointer<IPointerEnterHandler>(rest, (h, e) => h.OnPointerEnter(e)); break;
                case "exit": Pointer<IPointerExitHandler>(rest, (h, e) => h.OnPointerExit(e)); break;
                case "type": TypeText(rest); break;
                case "touch": Touch(rest); break;
                // The wait time is parsed with the invariant culture, so "0.5" always means half a
                // unit whatever the machine's locale.
                case "wait": UnityEngine.PlayerLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "show": Show(rest); break;
                case "call": Call(rest); break;
                case "set": Set(rest); break;
                // The key is everything before the first space and the value is everything after
                // it, spaces included.
                case "pref": PlayerPrefs.SetString(rest.Substring(0, rest.IndexOf(' ')), rest.Substring(rest.IndexOf(' ') + 1)); break;
                default:
                    Action<string> extra;
                    // Scene-added commands come only after the built-in names, so a scene cannot
                    // replace a built-in command.
                    if (commands.TryGetValue(cmd, out extra)) extra(rest);
                    else Print("unknown command: " + cmd);
                    break;
            }
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // Any failure becomes one "[error] Type: message" line and the session goes on; the
            // loop above first unwraps reflection wrappers so the game's own exception is the one
            // named.
            Print("[error] " + e.GetType().Name + ": " + e.Message);
        }
        // Every executed command ends the frame, including those that failed.
        UnityEngine.PlayerLoop.EndOfFrame();
    }

    // ---------------------------------------------------------------- objects

    /// <summary>An object by path from a root ("Canvas/Panel/Button"), inactive ones too, or by its name alone.</summary>
    public GameObject Find(string path)
    {
        // Leading slashes are ignored, so "/Canvas/Sure" and "Canvas/Sure" name the same object.
        path = path.Trim().TrimStart('/');
        // First pass: the path is read as starting at a root, either the root itself or a path
        // below it.
        foreach (GameObject root in SceneManager.AllRoots())
        {
            if (root.name == path) return root;
            if (path.StartsWith(root.name + "/"))
            {
                Transform t = root.transform.Find(path.Substring(root.name.Length + 1));
                if (t != null) return t.gameObject;
            }
        }
        // Second pass: the path is tried under every object of every root, depth first, so a bare
        // name or a partial path such as "Panel/Button" matches wherever it first appears.
        foreach (GameObject root in SceneManager.AllRoots())
        {
            Transform t = FindDeep(root.transform, path);
            if (t != null) return t.gameObject;
        }
        // Not finding anything throws instead of returning null; Run turns that into an error
        // line.
        throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// Returns the first match, checking t's own Find before descending; children are visited in
    /// order, so the earliest sibling's subtree wins.
    /// </summary>
    private static Transform FindDeep(Transform t, string path)
    {
        Transform hit = t.Find(path);
        if (hit != null) return hit;
        foreach (Transform c in t)
        {
            hit = FindDeep(c, path);
            if (hit != null) return hit;
        }
        return null;
    }

    private void Pointer<T>(string path, Action<T, PointerEventData> send)
    {
        GameObject go = Find(path);
        // A hidden object receives no event at all.
        if (!go.activeInHierarchy) { Print(path + " is not shown"); return; }
        T[] handlers = go.GetComponents<T>();
        // The lack of handlers is only reported; the loop below then simply has nothing to call.
        if (handlers.Length == 0) Print(path + " takes no such pointer event");
        Button button = go.GetComponent<Button>();
        // A disabled button is reported, but the click still reaches the handlers, so the output
        // shows what the game does with it.
        if (button != null && !button.interactable && typeof(T) == typeof(IPointerClickHandler)) Print(path + " is not interactable");
        // One event object with no event system is shared by all handlers on the object.
        PointerEventData e = new PointerEventData(null);
        foreach (T h in handlers) send(h, e);
    }

    private void TypeText(string rest)
    {
        int sp = rest.IndexOf(' ');
        string path = sp < 0 ? rest : rest.Substring(0, sp);
        string text = sp < 0 ? "" : rest.Substring(sp + 1);
        // Quotes keep spaces at the edges, which Run would otherwise trim; for example type Name "
        // Bo " sets the field to "  Bo ".
        if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"")) text = text.Substring(1, text.Length - 2);
        // Only the field's text is assigned; no key events are sent.
        Find(path).GetComponent<InputField>().text = text;
    }

    private void Touch(string rest)
    {
        // Numbers come in groups of four per finger: x, y, dx, dy.
        float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        List<UnityEngine.Touch> touches = new List<UnityEngine.Touch>();
        // Trailing numbers that do not fill a group of four are ignored.
        for (int i = 0; i + 3 < n.Length; i += 4)
        {
            // Example: "touch 10 20 0 0 30 40 5 0" makes finger 0 Stationary at (10, 20) and
            // finger 1 Moved at (30, 40) with delta (5, 0).
            Vector2 d = new Vector2(n[i + 2], n[i + 3]);
            touches.Add(new UnityEngine.Touch
            {
                fingerId = i / 4,
                position = new Vector2(n[i], n[i + 1]),
                deltaPosition = d,
                phase = d.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary,
            });
        }
        // The touches are set for the one frame run here and replaced with nulls right after it;
        // the Run call still ends that frame afterwards.
        Input.Set(touches.ToArray(), null);
        UnityEngine.PlayerLoop.Frame(UnityEngine.PlayerLoop.FrameTime);
        Input.Set(null, null);
    }

    // ---------------------------------------------------------------- show

    private void Show(string path)
    {
        // An empty path prints every root in turn.
        if (path.Length > 0) { ShowTree(Find(path).transform, 0); return; }
        foreach (GameObject root in SceneManager.AllRoots()) ShowTree(root.transform, 0);
    }

    private void ShowTree(Transform t, int depth)
    {
        // Each depth level indents by two spaces.
        Print(new string(' ', depth * 2) + Describe(t.gameObject));
        foreach (Transform c in t) ShowTree(c, depth + 1);
    }

    /// <summary>One line of "show": name, inactive mark, text, sprite, button, input and audio state.</summary>
    public static string Describe(GameObject go)
    {
        // Components are described in their order on the object, so the line follows that order.
        StringBuilder sb = new StringBuilder(go.name);
        if (!go.activeSelf) sb.Append(" (inactive)");
        foreach (Component c in go.GetComponents<Component>())
        {
            // The if-else chain takes one branch per component, and an Image without a sprite adds
            // nothing.
            if (c is Text) sb.Append(" text=\"" + ((Text)c).text + "\"");
            else if (c is Image) { if (((Image)c).sprite != null) sb.Append(" sprite=" + ((Image)c).sprite.name); }
            else if (c is Button) sb.Append(((Button)c).interactable ? " [button]" : " [button off]");
            else if (c is InputField) sb.Append(" input=\"" + ((InputField)c).text + "\"");
            else if (c is AudioSource)
            {
                AudioSource a = (AudioSource)c;
                // Example: an AudioSource with no clip that is muted gives " audio=- muted".
                sb.Append(" audio=" + (a.clip == null ? "-" : a.clip.name) + (a.isPlaying ? " playing" : "") + (a.mute ? " muted" : ""));
            }
            else if (c is MonoBehaviour && c.GetType().Assembly != typeof(Text).Assembly) sb.Append(" <" + c.GetType().Name + ">");
        }
        return sb.ToString();
    }

    // ---------------------------------------------------------------- call and set

    private void Call(string expr)
    {
        // Evaluate also sets made when the expression starts with JSON data.
        object result;
        Type type;
        Evaluate(expr, out result, out type);
        // A void method prints nothing unless the expression built an object from JSON; that
        // object is then printed so any change the call made to it can be seen.
        if (type != typeof(void)) Print("= " + Format(result));
        else if (made != null) Print("= " + Format(made));
    }

    private void Set(string rest)
    {
        // With a limit of two parts, only the first space outside brackets and quotes splits, so
        // the value may itself contain spaces or a list.
        int sp = SplitTopLevel(rest, ' ', 2)[0].Length;
        string target = rest.Substring(0, sp).Trim();
        string value = rest.Substring(sp).Trim();
        // The member is whatever follows the last dot of the target; everything before it is
        // evaluated as the owner, for example "Game:GameControl.meSeat 1" sets meSeat on that
        // component.
        int dot = target.LastIndexOf('.');
        object owner; Type ownerType;
        Evaluate(target.Substring(0, dot), out owner, out ownerType);
        string member = target.Substring(dot + 1);
        // A null owner means a type expression, so the static members of that type are searched.
        Type t = owner != null ? owner.GetType() : ownerType;
        BindingFlags all = Reachable(t);
        FieldInfo f = t.GetField(member, all);
        // A field wins over a property of the same name; the printed value is read back after the
        // assignment, not taken from the input.
        if (f != null) { f.SetValue(owner, Convert(value, f.FieldType)); Print(member + " = " + Format(f.GetValue(owner))); return; }
        PropertyInfo p = t.GetProperty(member, all);
        if (p == null) throw new MissingMemberException(t.Name, member);
        p.SetValue(owner, Convert(value, p.PropertyType));
        Print(member + " = " + Format(p.GetValue(owner)));
    }

    /// <summary>
    /// Holds the object made by the last "{json}:Type" evaluation and is cleared when each
    /// evaluation starts.
    /// </summary>
    private object made;

    /// <summary>Evaluates "{json}:Type", "Type", "Type.Instance()", "PATH:Component" and then .member or .Method(args) steps.</summary>
    private void Evaluate(string expr, out object value, out Type type)
    {
        // Cleared here so a later call does not print an object made by an earlier command.
        made = null;
        // Dots inside quotes, brackets and parentheses do not split, so "Foo(1.5)" or
        // "{\"a\":1.5}" stays one step.
        List<string> steps = SplitTopLevel(expr, '.', int.MaxValue);
        value = null;
        type = null;
        int used = 0;
        if (steps[0].StartsWith("{"))
        {
            // "{json}:Type": an object of that type made from the JSON, for data the caller would hand in.
            int colon = steps[0].LastIndexOf("}:") + 1;
            // The type name is taken from after "}:", and the JSON is everything up to and
            // including the "}".
            type = FindType(steps[0].Substring(colon + 1));
            value = FromJson(steps[0].Substring(0, colon), type);
            made = value;
            used = 1;
        }
        else if (steps[0].Contains(":"))
        {
            // The component's type may be namespaced ("Card:Stones.Card"): the longest name that is a type.
            for (int i = steps.Count; i >= 1 && type == null; i--)
            {
                // Longest head first: for "Game:CatanIsland.GameControl.meSeat" the first try
                // names the type "CatanIsland.GameControl.meSeat" and finds none, then
                // "CatanIsland.GameControl" is found and meSeat is left as a member step.
                string head = string.Join(".", steps.Take(i));
                int colon = head.LastIndexOf(':');
                Type ct = FindType(head.Substring(colon + 1));
                if (ct == null) continue;
                // The object path is everything before the last colon of the head and is resolved
                // with Find.
                value = Find(head.Substring(0, colon)).GetComponent(ct);
                if (value == null) throw new ArgumentException(head + ": no such component");
                type = ct;
                used = i;
            }
            if (type == null) throw new ArgumentException("no component type in " + expr);
        }
        else
        {
            // Same longest-prefix search for a plain type; the value stays null, so the following
            // steps reach static members, as in "NetManager.Instance().userData".
            for (int i = steps.Count; i >= 1 && type == null; i--)
            {
                Type t = FindType(string.Join(".", steps.Take(i)));
                if (t != null) { type = t; used = i; }
            }
            if (type == null) throw new ArgumentException("no type in " + expr);
        }
        foreach (string step in steps.Skip(used))
        {
            // An existing value is looked up by its runtime type, so members of a subclass are
            // reachable even through a base-typed field.
            Type t = value != null ? value.GetType() : type;
            BindingFlags all = Reachable(t);
            int paren = step.IndexOf('(');
            if (paren < 0)
            {
                FieldInfo f = t.GetField(step, all);
                // Fields are tried first; a property is looked up only when no field has that
                // name.
                PropertyInfo p = f == null ? t.GetProperty(step, all) : null;
                if (f == null && p == null) throw new MissingMemberException(t.Name, step);
                value = f != null ? f.GetValue(value) : p.GetValue(value);
                type = f != null ? f.FieldType : p.PropertyType;
                continue;
            }
            string name = step.Substring(0, paren);
            // Arguments run up to the step's last ")", so nested calls and lists inside stay
            // whole.
            string inner = step.Substring(paren + 1, step.LastIndexOf(')') - paren - 1);
            List<string> args = inner.Trim().Length == 0 ? new List<string>() : SplitTopLevel(inner, ',', int.MaxValue).Select(a => a.Trim()).ToList();
            Exception last = null;
            bool done = false;
            // Overloads are tried in the order GetMethods returns them, and the first one whose
            // arguments all convert is called.
            foreach (MethodInfo m in t.GetMethods(all).Where(m => m.Name == name))
            {
                ParameterInfo[] ps = m.GetParameters();
                // The argument count must lie between the number of required parameters and the
                // total number of parameters.
                if (args.Count > ps.Length || args.Count < ps.Count(p => !p.IsOptional)) continue;
                object[] values = new object[ps.Length];
                try
                {
                    // Missing trailing arguments take the parameter's declared default value.
                    for (int i = 0; i < ps.Length; i++)
                        values[i] = i < args.Count ? Convert(args[i], ps[i].ParameterType, ps[i].Name) : ps[i].DefaultValue;
                }
                catch (Exception e) { last = e; continue; }
                // Only conversion errors move on to the next overload; an exception thrown by the
                // invoked method itself propagates to Run.
                value = m.Invoke(m.IsStatic ? null : value, values);
                type = m.ReturnType;
                done = true;
                break;
            }
            // When no overload fits, the last conversion error is reported because it says more
            // than "missing method".
            if (!done) throw last ?? new MissingMethodException(t.Name, name);
        }
    }

    /// <summary>The game's members, private ones too; of the stand-ins (outside code) only what is public.</summary>
    private static BindingFlags Reachable(Type t)
    {
        // FlattenHierarchy adds the public and protected static members that a type inherits.
        BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        // Types from GameObject's assembly expose only public members; all other types also expose
        // non-public ones.
        return t.Assembly == typeof(GameObject).Assembly ? flags : flags | BindingFlags.NonPublic;
    }

    public static Type FindType(string name)
    {
        // Assemblies are searched in this fixed order, so a simple name that appears in more than
        // one of them resolves to the first.
        foreach (Assembly a in new[] { typeof(NetManager).Assembly, typeof(GameObject).Assembly, typeof(HostSession).Assembly })
        {
            // An exact full-name lookup comes first; the scan then also accepts a simple name or a
            // nested type written with "." instead of "+".
            Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name || x.FullName.Replace('+', '.') == name);
            if (t != null) return t;
        }
        // Returning null instead of throwing lets the Evaluate loops go on to shorter prefixes.
        return null;
    }

    /// <summary>Splits at a separator outside quotes, brackets, braces and parentheses.</summary>
    private static List<string> SplitTopLevel(string s, char sep, int max)
    {
        // There is always at least one part: an empty string gives [""].
        List<string> parts = new List<string>();
        int depth = 0, start = 0;
        bool quoted = false;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            // A quote toggles quoted mode; inside quotes, brackets and separators are ignored.
            if (c == '"') quoted = !quoted;
            else if (quoted) continue;
            else if (c == '(' || c == '[' || c == '{') depth++;
            else if (c == ')' || c == ']' || c == '}') depth--;
            else if (c == sep && depth == 0 && parts.Count < max - 1)
            {
                parts.Add(s.Substring(start, i - start));
                start = i + 1;
            }
        }
        parts.Add(s.Substring(start));
        return parts;
    }

    /// <summary>Turns an argument into the parameter's type: numbers, true/false, "text", Enum.Value, @PATH, [list], {json}, print.</summary>
    private object Convert(string arg, Type type, string label = "callback")
    {
        // Conversion rules are tried in a fixed order, so "null" and delegate parameters are
        // handled before any text form.
        arg = arg.Trim();
        if (arg == "null") return null;
        // For a delegate parameter, the argument is only a label: "print" uses the parameter's
        // name, and any other text is used as the label itself.
        if (typeof(Delegate).IsAssignableFrom(type)) return MakePrinter(type, arg == "print" ? label : arg);
        // A quoted argument loses its first and last characters and is returned as a string
        // whatever the target type.
        if (arg.StartsWith("\"")) return arg.Substring(1, arg.Length - 2);
        if (arg.StartsWith("@"))
        {
            GameObject go = Find(arg.Substring(1));
            if (type == typeof(GameObject)) return go;
            // A Vector2 target gets the object's world position with z dropped.
            if (type == typeof(Vector3) || type == typeof(Vector2)) return type == typeof(Vector3) ? (object)go.transform.position : (Vector2)go.transform.position;
            if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type) ?? throw new ArgumentException(arg + " has no " + type.Name);
            throw new ArgumentException(arg + " is not a " + type.Name);
        }
        if (arg.StartsWith("["))
        {
            // The element type comes from the array's element type or from the first generic
            // argument, as in List<int>.
            Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            string inner = arg.Substring(1, arg.Length - 2);
            List<object> items = inner.Trim().Length == 0 ? new List<object>()
                : SplitTopLevel(inner, ',', int.MaxValue).Select(a => Convert(a, elem)).ToList();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            // A non-array list is created with its parameterless constructor and filled through
            // IList.
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object o in items) list.Add(o);
            return list;
        }
        if (arg.StartsWith("{")) return FromJson(arg, type);
        if (type.IsEnum)
        {
            // "Color.Red" and "Red" both parse as Red; Enum.Parse matches case exactly.
            string v = arg.Contains(".") ? arg.Substring(arg.LastIndexOf('.') + 1) : arg;
            return Enum.Parse(type, v);
        }
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            // Parentheses are optional; "(1,2)" makes Vector2(1, 2), and a Vector2 target drops
            // any third number.
            float[] n = arg.Trim('(', ')').Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            Vector3 v = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            return type == typeof(Vector3) ? (object)v : (Vector2)v;
        }
        if (type == typeof(string)) return arg;
        // Strings and object parameters get the raw, unquoted text.
        if (type == typeof(object)) return arg;
        // Everything else, such as "3" to int or "1.5" to float, is parsed with the invariant
        // culture.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    private static object FromJson(string json, Type type)
    {
        // The generic ToObject<T>(string) overload is found by reflection because the target type
        // is known only at run time.
        MethodInfo m = typeof(JsonMapper).GetMethods().First(x => x.Name == "ToObject" && x.IsGenericMethod && x.GetParameters()[0].ParameterType == typeof(string));
        return m.MakeGenericMethod(type).Invoke(null, new object[] { json });
    }

    /// <summary>How a value prints: objects by name, data by its public fields.</summary>
    public static string Format(object v) { return Format(v, 0); }

    /// <summary>
    /// The order matters: strings and dictionaries are both IEnumerable, so they are checked before
    /// the general list case.
    /// </summary>
    private static string Format(object v, int depth)
    {
        if (v == null) return "null";
        if (v is string) return "\"" + v + "\"";
        if (v is bool) return (bool)v ? "true" : "false";
        // Floats print with at most three decimals: 2f gives "2", 0.5f gives "0.5", and 1/3 gives
        // "0.333".
        if (v is float || v is double) return ((IFormattable)v).ToString("0.###", CultureInfo.InvariantCulture);
        if (v.GetType().IsPrimitive || v.GetType().IsEnum || v is Vector3 || v is Vector2) return v.ToString();
        // Engine objects print by name only, so a component prints as its GameObject's name.
        if (v is UnityEngine.Object) return ((UnityEngine.Object)v).name;
        if (v is IDictionary) return "{" + string.Join(", ", ((IDictionary)v).Keys.Cast<object>().Select(k => Format(k, depth + 1) + ": " + Format(((IDictionary)v)[k], depth + 1))) + "}";
        if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(x => Format(x, depth + 1))) + "]";
        // Past depth 3, nested data prints as its type name, which keeps cyclic references from
        // recursing forever.
        if (v is Delegate || depth > 3) return v.GetType().Name;
        // Plain data prints its public instance fields only; fields holding 1 and "x" print as {a:
        // 1, b: "x"}.
        return "{" + string.Join(", ", v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => f.Name + ": " + Format(f.GetValue(v), depth + 1))) + "}";
    }
}
