// Base of every test: a fresh prefs file, the game's static fields as at start-up, a fixed random seed and the
// printed output captured. The engine is one per process, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> startValues;
    readonly TextWriter console = Console.Out;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;
    protected readonly StringWriter Output = new StringWriter();
    protected readonly string PrefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        if (startValues == null)
        {
            startValues = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(Constants).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) startValues[f] = f.GetValue(null);
            }
        }
        foreach (var kv in startValues) kv.Key.SetValue(null, kv.Value);
        File.Delete(PrefsFile);
        UnityEngine.Random.InitState(1);
        Console.SetOut(Output);
    }

    // Starts the game on a scene, as a new run of the program would (saved prefs stay).
    protected void Start(string scene)
    {
        foreach (var kv in startValues) kv.Key.SetValue(null, kv.Value);
        Host.Start(scene, PrefsFile);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Engine.All<T>().First(c => c.name == name);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        CultureInfo.CurrentCulture = culture;
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
