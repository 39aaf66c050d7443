// The host: `dotnet run --project player -- SCENE` builds SCENE, then reads one command a line from
// standard input: frames N, click NAME, mouse X Y, key NAME, hold NAME, release NAME, axis NAME VALUE,
// button NAME, gui, get OBJECT/Component.member, set OBJECT/Component.member VALUE,
// call OBJECT/Component.Method ARGS, count Component, quit.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Public and private instance members; Member adds DeclaredOnly to this and Call uses it as
    /// is, so private fields and methods can be reached.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static int Main(string[] args)
    {
        // With the invariant culture, float.Parse and number output use a dot on any machine, so
        // "mouse 1.5 2" reads the same everywhere.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Player SCENE   (then commands on standard input)");
            return 2;
        }
        // Every builder is registered before the scene named on the command line is loaded.
        Scenes.RegisterAll();
        World.Reset();
        World.LoadScene(args[0]);
        Console.WriteLine("scene " + World.SceneName);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped; end of input or quit ends the
            // session with exit code 0.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            // A failing command prints one error line and the loop goes on; the inner exception is
            // preferred, so a failure inside a method invoked by reflection reports its own
            // message, not the wrapper's.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            // Checked after every command, so a quit requested during frames or a call stops the
            // loop.
            if (World.QuitRequested)
            {
                Console.WriteLine("application quit");
                break;
            }
        }
        return 0;
    }

    public static void Run(string line)
    {
        // Only the first word is split off, so the rest keeps its spaces: "set A/B.c hello world"
        // gives "set" and "A/B.c hello world".
        string[] parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "frames":
                string before = World.SceneName;
                World.Step(int.Parse(rest));
                if (World.SceneName != before) Console.WriteLine("scene " + World.SceneName);
                break;
            case "click":
                if (!World.ClickControl(rest)) Console.WriteLine("no control " + rest);
                break;
            case "mouse":
                // X and Y must be separated by exactly one space; a doubled space yields an empty
                // part that float.Parse rejects.
                string[] xy = rest.Split(' ');
                World.ClickScreen(float.Parse(xy[0]), float.Parse(xy[1]));
                break;
            case "key": World.PressKey(Key(rest)); break;
            case "hold": World.HoldKey(Key(rest), true); break;
            case "release": World.HoldKey(Key(rest), false); break;
            case "axis":
                string[] av = rest.Split(' ');
                World.SetAxis(av[0], float.Parse(av[1]));
                break;
            case "button": World.PressButton(rest); break;
            case "gui":
                foreach (GuiControl c in World.Controls) Console.WriteLine(c);
                break;
            case "get":
                // Resolve throws when a name is missing, so it returns false only for a path with
                // no member, such as "Gun/Rigidbody", which prints "= null".
                Console.WriteLine(rest + " = " + Show(Resolve(rest, out object owner, out MemberInfo m) ? Read(owner, m) : null));
                break;
            case "set":
                // The value is everything after the path, spaces included; with none, an empty
                // string is parsed for the member's type.
                string[] pv = rest.Split(' ', 2);
                if (!Resolve(pv[0], out object target, out MemberInfo member)) throw new Exception("no member " + pv[0]);
                Write(target, member, pv.Length > 1 ? pv[1] : "");
                break;
            case "call": Call(rest); break;
            case "count":
                Type type = FindType(rest);
                Console.WriteLine(rest + " " + (type == null ? 0 : World.Count(type)));
                break;
            default: throw new Exception("unknown command " + parts[0]);
        }
    }

    static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    static Type FindType(string name)
    {
        // Searches these four assemblies in order and returns the first type whose short or full
        // name matches, so a short name shared by two types picks the earlier one.
        foreach (Assembly a in new[] { typeof(World).Assembly, typeof(Program).Assembly, typeof(MainDataManager_GI).Assembly, typeof(CnControls.CnInputManager).Assembly })
            foreach (Type t in a.GetTypes())
                if (t.Name == name || t.FullName == name) return t;
        return null;
    }

    // OBJECT/Component.member.member...: the object by name (active or not), its component by type name.
    static object Component(string path, out string[] members)
    {
        // The last slash splits the path, so the object part may hold slashes while the component
        // part may not.
        int slash = path.LastIndexOf('/');
        if (slash < 0) throw new Exception("expected OBJECT/Component.member");
        GameObject go = World.Find(path.Substring(0, slash));
        if (go == null) throw new Exception("no object " + path.Substring(0, slash));
        string[] names = path.Substring(slash + 1).Split('.');
        members = names.Skip(1).ToArray();
        if (names[0] == "GameObject") return go;
        // Takes the first component whose exact short type name matches; a base class name does
        // not match a subclass.
        foreach (Component c in go.components)
            if (c.GetType().Name == names[0]) return c;
        throw new Exception("no component " + names[0] + " on " + go.name);
    }

    static bool Resolve(string path, out object owner, out MemberInfo member)
    {
        owner = Component(path, out string[] names);
        member = null;
        // Each name but the last is read to become the next owner: "Gun/Ctrl.point_View.position"
        // reads point_View and returns that Transform with its position member; a null in the
        // middle makes the next GetType throw.
        for (int i = 0; i < names.Length; i++)
        {
            member = Member(owner.GetType(), names[i]);
            if (member == null) throw new Exception("no member " + names[i]);
            if (i < names.Length - 1) owner = Read(owner, member);
        }
        return member != null;
    }

    static MemberInfo Member(Type type, string name)
    {
        // Walks up the base types one at a time, because a lookup from a derived type does not
        // return a base class's private members; at each level a field wins over a property of the
        // same name.
        for (Type t = type; t != null; t = t.BaseType)
        {
            MemberInfo m = (MemberInfo)t.GetField(name, Members | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
            if (m != null) return m;
        }
        return null;
    }

    static object Read(object owner, MemberInfo m)
    {
        return m is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)m).GetValue(owner);
    }

    static void Write(object owner, MemberInfo m, string text)
    {
        if (m is FieldInfo f) f.SetValue(owner, Parse(f.FieldType, text));
        else ((PropertyInfo)m).SetValue(owner, Parse(((PropertyInfo)m).PropertyType, text));
    }

    static object Parse(Type type, string text)
    {
        if (type == typeof(string)) return text;
        // Only "1" or "true" in any case give true; "yes" or "0" give false.
        if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(Vector3))
        {
            // "(1, 2.5, 3)" loses its parentheses, splits on commas and gives (1, 2.5, 3); fewer
            // than three numbers throws.
            float[] v = text.Trim('(', ')').Split(',').Select(s => float.Parse(s.Trim())).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Call(string text)
    {
        // Arguments are split on spaces with empty entries dropped, so none can contain a space.
        string[] parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        object owner = Component(parts[0], out string[] names);
        for (int i = 0; i < names.Length - 1; i++) owner = Read(owner, Member(owner.GetType(), names[i]));
        string method = names[names.Length - 1];
        string[] args = parts.Skip(1).ToArray();
        // The first instance method with that name and argument count is used; among overloads of
        // equal count the choice follows GetMethods' order.
        MethodInfo m = owner.GetType().GetMethods(Members).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) throw new Exception("no method " + method + " taking " + args.Length);
        object[] values = m.GetParameters().Select((p, i) => Parse(p.ParameterType, args[i])).ToArray();
        object result = m.Invoke(owner, values);
        if (m.ReturnType != typeof(void)) Console.WriteLine(text + " = " + Show(result));
    }

    public static string Show(object value)
    {
        // The second test uses Unity's null comparison, so a destroyed object prints "null" too.
        if (value == null || value is UnityEngine.Object o && o == null) return "null";
        // At most three decimals: 1.23456 prints 1.235 and 2 prints 2.
        if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        // Strings are tested before IEnumerable, since a string is enumerable and would otherwise
        // print as a list of characters.
        if (value is string s) return s;
        if (value is UnityEngine.Object uo) return uo.name;
        if (value is IEnumerable list)
            return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
