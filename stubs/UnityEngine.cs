// Stand-in for the Unity engine, with what this plugin calls and needs to run: not the real engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.MethodImplOptions;
using UnityEngine.SceneManagement;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    internal static List<Object> live = new();

    public Object() => live.Add(this);

    static bool Dead(Object obj) => obj is null || !live.Contains(obj);

    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;

    public static bool operator !=(Object a, Object b) => !(a == b);

    // Engine messages such as Awake and OnDestroy.
    internal void Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);

    /// <summary>
    /// Unlike Unity, destroying a GameObject here does not also destroy its components.
    /// </summary>
    public static void DestroyImmediate(Object obj)
    {
        if (!live.Remove(obj)) return;
        obj.Send("OnDestroy");
    }
}

public static class Resources
{
    public static T[] FindObjectsOfTypeAll<T>() => Object.live.OfType<T>().ToArray();
}

public class GameObject : Object
{
    public Scene scene;

    /// <summary>
    /// The name is ignored here, while Unity gives the new object that name; only the prefab flag
    /// is used, giving an asset an invalid scene.
    /// </summary>
    public GameObject(string name, bool prefabAsset = false) => scene.valid = !prefabAsset;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        component.Send("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
}

public class WaitForSeconds
{
    internal float until;

    public WaitForSeconds(float seconds) => until = MonoBehaviour.clock + seconds;
}

public class MonoBehaviour : Component
{
    internal static float clock;
    List<IEnumerator> coroutines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add(routine);
    }

    // The engine's frames: resumes each coroutine whose wait has passed.
    public static void Advance(float seconds)
    {
        clock += seconds;
        foreach (var behaviour in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
            foreach (var routine in behaviour.coroutines.ToList())
                if (!(routine.Current is WaitForSeconds wait && wait.until > clock) && !routine.MoveNext())
                    behaviour.coroutines.Remove(routine);
    }
}

public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

// Plays on awake.
public class ParticleSystem : Component
{
    public bool isPlaying = true;
    public int particleCount;

    [MethodImpl(NoInlining)] public void Play() => isPlaying = true;

    /// <summary>
    /// withChildren is ignored here; in Unity, true also starts the child systems.
    /// </summary>
    [MethodImpl(NoInlining)] public void Play(bool withChildren) => isPlaying = true;

    [MethodImpl(NoInlining)] public void Emit(int count) => particleCount += count;

    // At the default ten particles a second.
    [MethodImpl(NoInlining)] public void Simulate(float t) => particleCount += (int)(t * 10);

    public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
    {
        isPlaying = false;
        if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) particleCount = 0;
    }
}

public class Renderer : Component
{
    public bool enabled { get; [MethodImpl(NoInlining)] set; } = true;
}

public class ParticleSystemRenderer : Renderer { }
