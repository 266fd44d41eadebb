/*
 * Harmony prefixes that block particles. Each public instance overload of ParticleSystem Play,
 * Emit and Simulate is skipped. Setting a ParticleSystemRenderer to enabled is refused, while all
 * other renderers, and disabling calls, run normally.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace NoParticles
{
    [HarmonyPatch]
    internal static class ParticleSystemPlayPatch
    {
        static IEnumerable<MethodBase> TargetMethods()
        {
            // Returns every overload with this name, so each signature gets the same prefix.
            return typeof(ParticleSystem).GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(method => method.Name == "Play");
        }

        /// <summary>
        /// Returning false skips the original method. Taking no parameters lets one prefix fit all
        /// overloads.
        /// </summary>
        static bool Prefix()
        {
            return false;
        }
    }

    [HarmonyPatch]
    internal static class ParticleSystemEmitPatch
    {
        static IEnumerable<MethodBase> TargetMethods()
        {
            return typeof(ParticleSystem).GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(method => method.Name == "Emit");
        }

        static bool Prefix()
        {
            return false;
        }
    }

    [HarmonyPatch]
    internal static class ParticleSystemSimulatePatch
    {
        static IEnumerable<MethodBase> TargetMethods()
        {
            return typeof(ParticleSystem).GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(method => method.Name == "Simulate");
        }

        static bool Prefix()
        {
            return false;
        }
    }

    [HarmonyPatch(typeof(Renderer), nameof(Renderer.enabled), MethodType.Setter)]
    internal static class ParticleRendererEnabledPatch
    {
        /// <summary>
        /// For example, enabled = true on a ParticleSystemRenderer is skipped and leaves it off,
        /// while enabled = false, or any value on another renderer type, returns true and runs the
        /// setter.
        /// </summary>
        static bool Prefix(Renderer __instance, bool value)
        {
            if (__instance is ParticleSystemRenderer && value) {
                return false;
            }

            return true;
        }
    }
}
