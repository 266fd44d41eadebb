// Example host: does the part of BepInEx and the engine, on the stand-ins in stubs/.
using NoParticles;
using System;
using System.Collections.Generic;
using UnityEngine;

// Each entry keeps a name with its system and renderer, so Show can print all three in the order
// they were added.
var systems = new List<(string, ParticleSystem, ParticleSystemRenderer)>();
void Add(string name, bool prefabAsset = false)
{
    var gameObject = new GameObject(name, prefabAsset);
    systems.Add((name, gameObject.AddComponent<ParticleSystem>(), gameObject.AddComponent<ParticleSystemRenderer>()));
    // Twenty particles give Load something visible to clear; systems[^1] is the entry just added.
    systems[^1].Item2.Emit(20);
}
void Show(string step)
{
    Console.Write(step + ":");
    foreach (var (name, system, renderer) in systems)
        Console.Write($" {name} {(system.isPlaying, system.particleCount, renderer.enabled)}");
    Console.WriteLine();
}

Add("fire");
Add("smoke");
// A prefab asset gets an invalid scene, and the tests expect Load to leave such a system playing.
Add("prefab", true);
Show("Systems (playing, particles, renderer on)");
var loader = new GameObject("BepInEx").AddComponent<Loader>();
Show("Loaded");
var (_, fire, fireRenderer) = systems[0];
// While the loader lives, these calls and the renderer switch are meant to change nothing, as the
// next Show makes visible.
fire.Play();
fire.Emit(5);
fire.Simulate(1);
fireRenderer.enabled = true;
Show("Fire: Play, Emit, Simulate, renderer on");
Add("spark");
Show("Added spark");
// Moves the stub clock past a quarter-second wait, so a sweep can reach spark, which was added
// after loading.
MonoBehaviour.Advance(0.3f);
Show("0.3 s later");
// Destroying the loader sends it OnDestroy, after which Play on fire takes effect again.
UnityEngine.Object.DestroyImmediate(loader);
fire.Play();
Show("Destroyed, fire played");
