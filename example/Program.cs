// The example host: registers the scenes and runs a script (the file named by the first argument, or
// stdin), one command a line; the game's log prints as it happens. Commands:
//   scene <name>                          load a scene through the game's loader
//   wait <seconds>                        run frames of Host.FrameTime (1/30 s)
//   click <path> <Type.Method> [args...]  call a method (any access) of the object's component, of
//                                         the object itself (GameObject.*) or a static one; an argument
//                                         is a number, a name (enum, string), true/false, null or a
//                                         static call Type.Method(args,...) (path "-" when none)
//   touch down|up                         a touch begins/ends, with mouse button 0
//   key <KeyCode>                         a key press for the next frame
//   axis <name> <value>                   an input axis
//   print <path> Text|active|<Type.member>|<call>  prints a Text's string, the object's activity or a value
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityHost;

public static class Program
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        Scenes.Register();
        TextReader script = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        for (string line; (line = script.ReadLine()) != null;)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try { Run(w); }
            catch (Exception e) { Console.WriteLine("error: " + line.Trim() + ": " + ((e as TargetInvocationException)?.InnerException ?? e)); }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "scene": SceneOperator.GotoScene(w[1]); break;
            case "wait": Host.Run(float.Parse(w[1], Inv)); break;
            case "click": Call(w[1], w[2], w.Skip(3).ToArray()); break;
            case "touch":
                Host.SetTouch(w[1] == "down" ? TouchPhase.Began : TouchPhase.Ended);
                Host.SetMouseButton(0, w[1] == "down");
                break;
            case "key": Host.PressKey(Enum.Parse<KeyCode>(w[1])); break;
            case "axis": Host.SetAxis(w[1], float.Parse(w[2], Inv)); break;
            case "print": Console.WriteLine(w[1] + " " + w[2] + ": " + Show(Read(w[1], w[2]))); break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static Type FindType(string name)
    {
        return new[] { typeof(GameStart).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == name);
    }

    // The object itself, its component of the type, or null for a static member.
    static object Target(string path, Type type)
    {
        if (path == "-") return null;
        GameObject obj = Find(path);
        return type == typeof(GameObject) ? obj : typeof(Component).IsAssignableFrom(type) ? obj.GetComponent(type) : null;
    }

    static GameObject Find(string path)
    {
        return Host.Find(path) ?? throw new ArgumentException("no object " + path);
    }

    static object Call(string path, string spec, string[] args)
    {
        string[] tm = spec.Split('.');
        Type type = FindType(tm[0]);
        MethodInfo m = type.GetMethods(All).First(x => x.Name == tm[1] && x.GetParameters().Length >= args.Length
            && x.GetParameters().Skip(args.Length).All(p => p.IsOptional));
        ParameterInfo[] ps = m.GetParameters();
        object[] values = ps.Select((p, i) => i < args.Length ? Arg(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        return m.Invoke(m.IsStatic ? null : Target(path, type), values);
    }

    static object Arg(string s, Type type)
    {
        int open = s.IndexOf('(');
        if (open > 0) return Call("-", s.Substring(0, open), s.Substring(open + 1).TrimEnd(')').Split(',', StringSplitOptions.RemoveEmptyEntries));
        if (s == "null") return null;
        return type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type == typeof(object) ? typeof(string) : type, Inv);
    }

    static object Read(string path, string spec)
    {
        if (spec == "active") return Find(path).activeInHierarchy;
        if (spec.Contains('(')) return Arg(spec, null);
        if (spec == "Text") spec = "Text.text";
        string[] tm = spec.Split('.');
        Type type = FindType(tm[0]);
        object value = Target(path, type);
        foreach (string name in tm.Skip(1))
        {
            MemberInfo member = type.GetMember(name, All).First();
            value = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value);
            type = value?.GetType();
        }
        return value;
    }

    static string Show(object value)
    {
        return value is UnityEngine.Object o && o ? o.name : Convert.ToString(value, Inv);
    }
}
