/*
 * Loads the mod's scrap item from an asset bundle beside the plugin assembly and registers it with
 * LethalLib as a network prefab and as spawnable scrap. Awake binds the config first, because
 * LoadAssets reads those entries to choose between one weight for all levels or per-moon weights
 * parsed from a comma-separated list into spawnMoons. Harmony patching runs last.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using LethalLib.Modules;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PocketPuh.Utils;

namespace PocketPuh
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// One Harmony instance keyed by modGUID, used by patchAllStuff to apply this assembly's
        /// patch classes.
        /// </summary>
        private static Harmony _harmony = new Harmony(modGUID);
        internal static new ManualLogSource mls = BepInEx.Logging.Logger.CreateLogSource(modGUID);

        public const string modGUID = "dev.jdoe.PocketPuh";
        public const string modName = "PocketPuh";
        public const string modVersion = "1.0.0";

        public static AssetBundle? pocketPuhAssetBundle;

        /// <summary>
        /// Filled only when the global weight option is off. A later entry for the same moon
        /// overwrites an earlier one.
        /// </summary>
        private Dictionary<Levels.LevelTypes, int> spawnMoons = new Dictionary<Levels.LevelTypes, int>();

        private void Awake() {
            mls.LogInfo("Loading PocketPuh");

            // Must run before LoadAssets, which reads the bound config values.
            ModConfig.allConfigs(base.Config);

            LoadAssets();
            patchAllStuff();
        }


        private void LoadAssets() {
            // The bundle file "pocketpuhassets" is looked up in the same folder as the plugin DLL.
            var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            pocketPuhAssetBundle = AssetBundle.LoadFromFile(Path.Combine(location, "pocketpuhassets"));
            // If the bundle or the item fails to load, the method returns early, so the item is
            // never registered and never spawns.
            if (pocketPuhAssetBundle == null) {
                Logger.LogError("Failed to load PocketPuh Assets");
                return;
            }

            var itemPrefab = pocketPuhAssetBundle.LoadAsset<Item>(modName);
            if (itemPrefab == null) {
                Logger.LogError("Failed to load PocketPuh Prefab");
                return;
            }

            if (!ModConfig.globalSpawnWeight.Value) {
                int entries = 0;
                // Each entry has the form Name-Weight. For the default
                // "Assurance-7,Rend-12,March-7", the second entry gives moonName "Rend" and
                // moonWeight 12. entries counts from 1 so that error messages can point to the bad
                // entry.
                foreach (var s in ModConfig.spawnMoons.Value.Split(',')) {
                    entries++;
                    var moonName = s.Split('-')[0].Trim();
                    int moonWeight = 0;

                    if (moonName.Length <= 0) {
                        Logger.LogError($"Moon name error, (Entry: {entries})");
                        continue;
                    }
                    // Rejects an entry with no dash or nothing after it, such as "Rend" or
                    // "Rend-". Text after a second dash is ignored.
                    if (s.Split('-').Length < 2 || s.Split('-')[1].Trim().Length <= 0) {
                        Logger.LogError($"Moon spawn weight error, (Entry: {entries})");
                        continue;
                    }
                    // A weight that is not a number, such as "Rend-x", is logged and the entry is
                    // skipped.
                    if (!int.TryParse(s.Split('-')[1].Trim(), out moonWeight)) {
                        Logger.LogError($"Moon spawn weight error, (Entry: {entries})");
                        continue;
                    }

                    Logger.LogInfo($"Moon name: {moonName} | Moon spawn weight: {moonWeight}");

                    Levels.LevelTypes moonType;
                    // Only these vanilla names, matched case-sensitively, map to a level type. Any
                    // other name, including a custom moon, is logged and skipped.
                    switch (moonName) {
                        case "Experimentation":
                            moonType = Levels.LevelTypes.ExperimentationLevel;
                            break;
                        case "Assurance":
                            moonType = Levels.LevelTypes.AssuranceLevel;
                            break;
                        case "Vow":
                            moonType = Levels.LevelTypes.VowLevel;
                            break;
                        case "Offense":
                            moonType = Levels.LevelTypes.OffenseLevel;
                            break;
                        case "March":
                            moonType = Levels.LevelTypes.MarchLevel;
                            break;
                        case "Rend":
                            moonType = Levels.LevelTypes.RendLevel;
                            break;
                        case "Dine":
                            moonType = Levels.LevelTypes.DineLevel;
                            break;
                        case "Titan":
                            moonType = Levels.LevelTypes.TitanLevel;
                            break;
                        case "Embrion":
                            moonType = Levels.LevelTypes.EmbrionLevel;
                            break;
                        default:
                            Logger.LogError($"Vanilla moon '{moonName}' has no LevelType mapping.");
                            continue;
                    }

                    spawnMoons[moonType] = moonWeight;
                }
                Logger.LogInfo($"Spawn Moons: {string.Join(", ", spawnMoons)}");
            }

            NetworkPrefabs.RegisterNetworkPrefab(itemPrefab.spawnPrefab);

            // With the global option on, the single spawnWeight applies to every level type.
            // Otherwise only the moons parsed into spawnMoons get the item, each with its own
            // weight.
            if (ModConfig.globalSpawnWeight.Value)
                Items.RegisterScrap(
                    itemPrefab,
                    ModConfig.spawnWeight.Value,
                    Levels.LevelTypes.All
                );
            else
                Items.RegisterScrap(
                    itemPrefab,
                    spawnMoons
                );
            // LethalLib utility applied to the spawn prefab's audio mixer groups.
            Utilities.FixMixerGroups(itemPrefab.spawnPrefab);

            NetworkPrefabs.RegisterNetworkPrefab(itemPrefab.spawnPrefab);
        }

        private static void patchAllStuff() {
            _harmony.PatchAll();
        }
    }
}
