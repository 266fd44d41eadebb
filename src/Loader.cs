/*
 * Loads as a BepInEx plugin that installs the assembly's Harmony patches at startup, then stops,
 * clears and hides particle systems already present in loaded scenes. A coroutine repeats that
 * sweep every quarter second, so particles that appear later are caught too. The patches are
 * removed when the plugin object is destroyed.
 */
using BepInEx;
using HarmonyLib;
using System.Collections;
using UnityEngine;

namespace NoParticles
{
    [BepInPlugin("CaltaRia.NoParticles", "NoParticles", "1.0.1")]
    public class Loader : BaseUnityPlugin
    {
        internal static Harmony HarmonyInstance;

        private void Awake()
        {
            HarmonyInstance = new Harmony("CaltaRia.NoParticles");
            HarmonyInstance.PatchAll();

            ApplyParticleSettings();
            StartCoroutine(EnforceParticleSettings());
        }

        private void ApplyParticleSettings()
        {
            var particleSystems = Resources.FindObjectsOfTypeAll<ParticleSystem>();
            foreach (var particleSystem in particleSystems) {
                if (particleSystem == null) continue;
                // FindObjectsOfTypeAll also returns prefabs and assets outside any scene, so only
                // scene instances are changed.
                if (particleSystem.gameObject.scene.IsValid()) {
                    particleSystem.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                }
            }

            var particleRenderers = Resources.FindObjectsOfTypeAll<ParticleSystemRenderer>();
            foreach (var particleRenderer in particleRenderers) {
                if (particleRenderer == null) continue;
                if (particleRenderer.gameObject.scene.IsValid()) {
                    // This call passes the Renderer.enabled prefix because that prefix blocks only
                    // the value true.
                    particleRenderer.enabled = false;
                }
            }
        }

        private IEnumerator EnforceParticleSettings()
        {
            // The loop never exits; it ends only when Unity stops the coroutine along with this
            // component.
            while (true) {
                ApplyParticleSettings();
                yield return new WaitForSeconds(0.25f);
            }
        }

        private void OnDestroy()
        {
            HarmonyInstance?.UnpatchSelf();
        }
    }
}
