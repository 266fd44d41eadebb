/*
 * Checks, through the stub engine, what a live Loader does: it stops, clears and hides particle
 * systems in a scene and leaves prefab assets alone. While it is loaded, restarts are blocked, and
 * a timed sweep catches systems made later. Destroying it undoes all of this. Each test destroys
 * its loader at the end, so its patches and sweep do not carry into the next test.
 */
using NoParticles;
using UnityEngine;
using Xunit;

// Harmony's patches are process-wide: one class, whose tests run one at a time.
public class LoaderTests
{
    record Fx(ParticleSystem system, ParticleSystemRenderer renderer)
    {
        public (bool, int, bool) State => (system.isPlaying, system.particleCount, renderer.enabled);
    }

    static Fx NewSystem(bool prefabAsset = false)
    {
        var gameObject = new GameObject("fx", prefabAsset);
        var system = gameObject.AddComponent<ParticleSystem>();
        // Five particles are emitted before loading, so a count of 0 shows that Load reached this
        // system.
        system.Emit(5);
        return new(system, gameObject.AddComponent<ParticleSystemRenderer>());
    }

    static Loader Load() => new GameObject("BepInEx").AddComponent<Loader>();

    [Fact]
    public void LoadStopsAndClearsSceneSystemsOnly()
    {
        var scene = NewSystem();
        var asset = NewSystem(prefabAsset: true);
        var loader = Load();
        Assert.Equal((false, 0, false), scene.State);
        Assert.Equal((true, 5, true), asset.State);
        Object.DestroyImmediate(loader);
    }

    [Fact]
    public void WhileLoadedParticlesCannotStart()
    {
        var fx = NewSystem();
        var loader = Load();
        fx.system.Play();
        fx.system.Play(false);
        fx.system.Emit(3);
        fx.system.Simulate(1);
        fx.renderer.enabled = true;
        Assert.Equal((false, 0, false), fx.State);
        // A plain Renderer, not a particle one, must keep switching normally while the loader is
        // live.
        var other = new GameObject("mesh").AddComponent<Renderer>();
        other.enabled = false;
        other.enabled = true;
        Assert.True(other.enabled);
        Object.DestroyImmediate(loader);
    }

    [Fact]
    public void SweepCatchesNewSystemsEveryQuarterSecond()
    {
        var loader = Load();
        var fx = NewSystem();
        MonoBehaviour.Advance(0.2f);
        // The stub clock is static and runs on across tests. At 0.2 s the quarter-second wait has
        // not passed, so the system still plays, and its count is 0 because Emit(5) ran while
        // patched.
        Assert.Equal((true, 0, true), fx.State);
        MonoBehaviour.Advance(0.1f);
        Assert.Equal((false, 0, false), fx.State);
        Object.DestroyImmediate(loader);
    }

    [Fact]
    public void DestroyRemovesPatchesAndEndsSweeps()
    {
        var fx = NewSystem();
        Object.DestroyImmediate(Load());
        fx.system.Play();
        fx.renderer.enabled = true;
        MonoBehaviour.Advance(1);
        // Play and the renderer work again, and Advance(1) leaves them on, which shows no sweep
        // runs after destroy.
        Assert.Equal((true, 0, true), fx.State);
    }
}
