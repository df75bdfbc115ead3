using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game, as `dotnet run --project host` would make it: the host, the game and the engine
/// stand-in are loaded afresh, so every static starts clean, and the host's own GameHost runs the commands.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string Prefs;
    readonly Context context;
    readonly Type host;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter savedOut;
    int mark;

    public GameRun(string prefs = null, params string[] args)
    {
        Prefs = prefs ?? NewPrefsPath();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
        context = new Context(Path.GetDirectoryName(typeof(GameRun).Assembly.Location));
        host = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host.GameHost");
        savedOut = Console.Out;
        Console.SetOut(output);
        host.GetMethod("Start").Invoke(null, new object[] { args });
    }

    static string NewPrefsPath() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    /// <summary>A prefs file as an earlier session leaves it, an entry each: "i FlagCount 2" (int), "f ..." (float), "s ..." (string).</summary>
    public static string Saved(params string[] entries)
    {
        string path = NewPrefsPath();
        File.WriteAllLines(path, entries.Select(e => string.Join('\t', e.Split(' ', 3))));
        return path;
    }

    /// <summary>Runs host commands and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        foreach (string line in lines)
            host.GetMethod("Run").Invoke(null, new object[] { line });
        string all = output.ToString();
        string said = all.Substring(mark);
        mark = all.Length;
        return said;
    }

    public string Output => output.ToString();

    /// <summary>Calls a public static member of the loaded game, engine or services.</summary>
    public object Static(string type, string member, params object[] args)
    {
        Type t = context.Assemblies.Select(a => a.GetType(type)).First(x => x != null);
        MethodInfo m = t.GetMethod(member, args.Select(a => a.GetType()).ToArray());
        if (m != null)
            return m.Invoke(null, args);
        PropertyInfo p = t.GetProperty(member);
        return p != null ? p.GetValue(null) : t.GetField(member).GetValue(null);
    }

    /// <summary>A component of a live object, for reading the state that a job leaves.</summary>
    public dynamic Component(string path, string type)
    {
        object go = Static("UnityEngine.GameObject", "Find", path);
        Type t = context.Assemblies.Select(a => a.GetType(type)).First(x => x != null);
        return go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { t });
    }

    /// <summary>A type of the loaded game or engine, for GetComponent on objects found by hand.</summary>
    public Type Type(string name) => context.Assemblies.Select(a => a.GetType(name)).First(x => x != null);

    /// <summary>Calls a public static of the tests' own code loaded beside this run's game, where it sees the
    /// same engine and services (test code that stands for a paid store).</summary>
    public object TestCode(string type, string member, params object[] args) =>
        context.LoadFromAssemblyName(new AssemblyName("Tests")).GetType(type).GetMethod(member).Invoke(null, args);

    public int PrefInt(string key) => (int)Static("UnityEngine.PlayerPrefs", "GetInt", key);

    public List<string> Errors => ((IEnumerable<string>)Static("UnityEngine.Engine", "Errors")).ToList();

    public void Dispose()
    {
        Console.SetOut(savedOut);
        context.Unload();
    }

    class Context : AssemblyLoadContext
    {
        readonly string dir;
        public Context(string dir) : base(true) { this.dir = dir; }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(dir, name.Name + ".dll");
            return name.Name is "Host" or "Game" or "Stubs" or "Tests" ? LoadFromAssemblyPath(path) : null;
        }
    }
}
