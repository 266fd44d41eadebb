// Stand-in for the BepInEx mod loader, with HarmonyX's UnpatchSelf on Lib.Harmony: not the real loader.
using HarmonyLib;

namespace BepInEx;

public class BepInPlugin : System.Attribute
{
    public BepInPlugin(string guid, string name, string version) { }
}

public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }

public static class HarmonyX
{
    public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
}
