/*
 * Gives each engine test a reset engine, a random generator seeded with zero so draws repeat, and
 * a persistent data path in its own temporary folder. Dispose closes the shared database, resets
 * the engine again and removes the folder. Add, Set and Get create components and reach fields by
 * reflection, whether public or not.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a reset engine with a fresh data folder; the database is closed after it.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(0);
        Directory.CreateDirectory(DataPath);
        Application.persistentDataPath = DataPath;
    }

    public virtual void Dispose()
    {
        Shared.Database.SQLiteHelper.Instance.Close();
        Engine.Reset();
        // A delete that throws IOException is ignored, so cleanup cannot fail a test.
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    protected static T Add<T>(string name = "Test") where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// GetField returns null for a field name that does not exist, so a wrong name throws
    /// NullReferenceException here rather than setting nothing.
    /// </summary>
    protected static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static T Get<T>(object target, string field)
        => (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
}
