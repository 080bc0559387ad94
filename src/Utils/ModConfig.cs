/*
 * Binds the mod's three settings under the "PocketPuh" section and logs their values. Plugin.Awake
 * calls allConfigs before any entry is read.
 */
using BepInEx;
using BepInEx.Configuration;

namespace PocketPuh.Utils;

internal class ModConfig
{
    public static ConfigEntry<bool> globalSpawnWeight;
    public static ConfigEntry<int> spawnWeight;
    public static ConfigEntry<string> spawnMoons;

    private static bool printConfigs = true;

    public static void allConfigs(ConfigFile cfg) {
        globalSpawnWeight = cfg.Bind("PocketPuh", "Global Spawn Weight", false, "...");
        // BepInEx limits this value to the range 0 to 1000. It is used only when Global Spawn
        // Weight is true.
        spawnWeight = cfg.Bind("PocketPuh", "Spawn Weight", 7, new ConfigDescription("Enter the spawn weight (only for global)", new AcceptableValueRange<int>(0, 1000)));

        // Plugin.LoadAssets parses this string into per-moon weights when the global option is
        // off.
        spawnMoons = cfg.Bind("PocketPuh", "Spawn Moons", "Assurance-7,Rend-12,March-7", "Enter the names of moons where the PocketPuh can spawn (separated moons with ',' and spawnWeight with -) custom moons may or may not work");

        if (printConfigs)
            printConfig();
    }

    private static void printConfig() {
        Plugin.mls.LogInfo($"Use Global Spawn Weight: {globalSpawnWeight.Value}");
        Plugin.mls.LogInfo($"Spawn Weight: {spawnWeight.Value}");
        Plugin.mls.LogInfo($"Spawn Moons: {spawnMoons.Value}");
    }
}
