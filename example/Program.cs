// The demo scene's host: it builds the scene in code, runs frames on the stand-in engine and takes
// typed commands, one a line (see the README):
//   object.Field text      types into an InputField, or sets a plain field
//   object.Method args...  presses a button or calls a public method, and prints what it returns
//   object.member          prints a field's value
//   wait N                 runs frames for N seconds
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Scene objects that commands can name, keyed by GameObject name, which Build sets to the
    /// script's class name.
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>Each Text that is watched, with what it showed last.</summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    /// <summary>
    /// Kept so that commands can reach reward buttons as "Name[N]" and Frame can watch the Text on
    /// each of them.
    /// </summary>
    static EachLeaguePlace league;
    /// <summary>
    /// Last value printed per event name, so an event raised again with the same value prints
    /// nothing.
    /// </summary>
    static readonly Dictionary<string, string> events = new Dictionary<string, string>();
    /// <summary>
    /// Time of the last printed line; after input ends, Main keeps running frames until 3 seconds
    /// pass without output.
    /// </summary>
    static DateTime lastOutput = DateTime.Now;

    static void Main(string[] args)
    {
        var game = new GameObject("ElteTia").AddComponent<ElteTia>();
        // The first command-line argument becomes ApiKey; it is empty when no argument is given.
        game.ApiKey = args.Length > 0 ? args[0] : "";
        objects["ElteTia"] = game.gameObject;
        foreach (var ev in typeof(ElteTia).GetEvents())
        {
            // For each public event of ElteTia, expression trees build a delegate of the event's
            // exact handler type, as AddEventHandler requires. It takes the Invoke parameters and
            // calls Record with "ElteTia.<event>" and the first argument boxed. Any later
            // arguments are ignored, and a handler type with no parameters would fail at
            // handler[0].
            var handler = ev.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            var record = Expression.Call(typeof(Program).GetMethod(nameof(Record), BindingFlags.Static | BindingFlags.NonPublic),
                Expression.Constant("ElteTia." + ev.Name), Expression.Convert(handler[0], typeof(object)));
            ev.AddEventHandler(game, Expression.Lambda(ev.EventHandlerType, record, handler).Compile());
        }
        Build<login>(game);
        Build<ChangePass>(game);
        Build<ForgetPass>(game);
        league = Build<EachLeaguePlace>(game);
        // A hidden reward-button template with EachRewardBtn and Text, parented under the league
        // object and handed to league.refRewardBtn.
        var template = new GameObject("refRewardBtn");
        template.transform.parent = league.transform;
        template.AddComponent<EachRewardBtn>().txtName = template.AddComponent<Text>();
        template.SetActive(false);
        league.refRewardBtn = template;

        var input = new BlockingCollection<string>();
        // Console lines are read on a background thread into a blocking queue, so the main thread
        // keeps running frames while it waits. CompleteAdding at end of input ends the loop, and
        // IsBackground keeps a blocked read from holding the process open.
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) input.Add(line); input.CompleteAdding(); }) { IsBackground = true }.Start();
        while (!input.IsCompleted)
        {
            Frame();
            // The 10 ms timeout means a frame runs about every 10 ms while no command arrives.
            if (input.TryTake(out var line, 10))
            {
                Console.WriteLine("> " + line);
                // A failing command prints its error and the loop goes on; InnerException unwraps
                // the exception that reflection's Invoke wraps around the real one.
                try { Run(line.Trim()); }
                catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            }
        }
        // At the end of input, frames run until the results still pending are in.
        while (DateTime.Now - lastOutput < TimeSpan.FromSeconds(3)) { Frame(); Thread.Sleep(10); }
    }

    /// <summary>One demo object, with the Text and InputField objects its fields name.</summary>
    static T Build<T>(ElteTia game) where T : MonoBehaviour, new()
    {
        var go = new GameObject(typeof(T).Name);
        var script = go.AddComponent<T>();
        objects[go.name] = go;
        // Public ElteTia fields get the shared game. Text fields get a new object named like
        // "login.txtName", registered in shown with "" so it prints the first time it holds text.
        // InputField fields get a fresh InputField. All other fields are left as they are.
        foreach (var f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(ElteTia)) f.SetValue(script, game);
            if (f.FieldType == typeof(Text))
            {
                var text = new GameObject(go.name + "." + f.Name).AddComponent<Text>();
                f.SetValue(script, text);
                shown[text] = "";
            }
            if (f.FieldType == typeof(InputField)) f.SetValue(script, new GameObject(go.name + "." + f.Name).AddComponent<InputField>());
        }
        return script;
    }

    static void Record(string name, object value)
    {
        if (events.TryGetValue(name, out var last) && last == value.ToString()) return;
        events[name] = value.ToString();
        Print(name + ": " + value);
    }

    static void Print(string text)
    {
        Console.WriteLine(text);
        lastOutput = DateTime.Now;
    }

    /// <summary>Runs a frame, then prints each Text of the scene and of the reward buttons that changed.</summary>
    static void Frame()
    {
        Application.RunFrame();
        // RewardBtns may still be null and then counts as empty; each button's own Text component
        // is watched.
        var buttons = (league.RewardBtns ?? new List<GameObject>()).Select(o => o.GetComponent<Text>());
        // Distinct keeps a Text that is both in shown and on a button from printing twice; ToList
        // is needed because the loop writes to shown.
        foreach (var t in shown.Keys.Concat(buttons).Distinct().ToList())
        {
            // A Text not seen before counts as "", so a new button with empty text prints nothing
            // until its text changes.
            if ((shown.TryGetValue(t, out var last) ? last : "") == t.text) continue;
            shown[t] = t.text;
            Print(t.gameObject.name + ": " + t.text);
        }
    }

    static void Run(string line)
    {
        // Quoted text becomes one word without its quotes, anything else splits on whitespace:
        // login.txtUser "a b" c gives login.txtUser, a b and c.
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        if (words.Count == 0) return;
        if (words[0] == "wait")
        {
            var end = DateTime.Now.AddSeconds(double.Parse(words[1]));
            while (DateTime.Now < end) { Frame(); Thread.Sleep(10); }
            return;
        }
        // The split is at the last dot, so "ElteTia.Foo" gives target ElteTia and member Foo. A
        // word with no dot fails in Substring, and the error is printed.
        int dot = words[0].LastIndexOf('.');
        string target = words[0].Substring(0, dot), member = words[0].Substring(dot + 1);
        var args = words.Skip(1).ToList();

        object self = null;
        // Targets resolve in this order: "Name[N]" gives the EachRewardBtn on the Nth reward
        // button, a registered object gives its first MonoBehaviour, and otherwise a type name
        // from ElteTia's assembly allows static access.
        Type type = typeof(ElteTia).Assembly.GetType(target);
        var m = Regex.Match(target, @"^(\w+)\[(\d+)\]$");
        if (m.Success)
            self = league.RewardBtns[int.Parse(m.Groups[2].Value)].GetComponent<EachRewardBtn>();
        else if (objects.TryGetValue(target, out var go))
            self = go.GetComponent<MonoBehaviour>();
        else if (type == null)
            throw new ArgumentException("no object " + target);
        type = self?.GetType() ?? type;

        // Objects expose public instance members; bare type names expose public static ones.
        var flags = BindingFlags.Public | (self == null ? BindingFlags.Static : BindingFlags.Instance);
        // Overloads are told apart only by argument count, and the first method that fits wins;
        // methods take precedence over a field or property of the same name.
        var method = type.GetMethods(flags).FirstOrDefault(x => x.Name == member && Fits(x.GetParameters(), args.Count));
        if (method != null)
        {
            var result = method.Invoke(self, Convert(method.GetParameters(), args));
            if (method.ReturnType != typeof(void)) Print(words[0] + " = " + result);
            return;
        }
        var field = type.GetField(member, flags);
        var property = type.GetProperty(member, flags);
        // Fields are checked before properties. A property whose value is null is reported as "no
        // member", as is a name that matches neither.
        object value = field != null ? field.GetValue(self) : property?.GetValue(self) ?? throw new ArgumentException("no member " + words[0]);
        // With no arguments the value is printed, with InputField and Text showing their text.
        // With arguments, an InputField gets the words joined by spaces as if typed; any other
        // member is set as a field converted from the joined text.
        if (args.Count == 0)
            Print(words[0] + " = " + (value is InputField i ? i.text : value is Text t ? t.text : value));
        else if (value is InputField input)
            input.text = string.Join(" ", args);
        else
            field.SetValue(self, Convert(field.FieldType, string.Join(" ", args)));
    }

    /// <summary>
    /// The count fits exactly, or the last parameter is a params array and every earlier one has an
    /// argument: M(string a, params string[] rest) accepts 1, 2 or 3 words but not 0.
    /// </summary>
    static bool Fits(ParameterInfo[] ps, int count) =>
        ps.Length == count || (ps.Length > 0 && ps[^1].IsDefined(typeof(ParamArrayAttribute)) && count >= ps.Length - 1);

    static object[] Convert(ParameterInfo[] ps, List<string> args)
    {
        var values = new object[ps.Length];
        // A params parameter takes all remaining words as a string array; every other parameter
        // converts its own word.
        for (int i = 0; i < ps.Length; i++)
            values[i] = ps[i].IsDefined(typeof(ParamArrayAttribute)) ? args.Skip(i).ToArray() : Convert(ps[i].ParameterType, args[i]);
        return values;
    }

    /// <summary>
    /// Enums are parsed by member name; other types convert with the invariant culture, so "1.5"
    /// becomes 1.5 on any machine locale.
    /// </summary>
    static object Convert(Type type, string text) =>
        type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
}
