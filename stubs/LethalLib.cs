// Stand-in for LethalLib: a small working replacement for the calls the plug-in makes.
using UnityEngine;

namespace LethalLib.Modules
{
    public class Levels
    {
        public enum LevelTypes
        {
            All,
            ExperimentationLevel,
            AssuranceLevel,
            VowLevel,
            OffenseLevel,
            MarchLevel,
            RendLevel,
            DineLevel,
            TitanLevel,
            EmbrionLevel
        }
    }

    public class Items
    {
        public record ScrapItem(Item item, Dictionary<Levels.LevelTypes, int> weights);

        // Read by the game when it spawns scrap on a moon.
        public static readonly List<ScrapItem> scrapItems = new List<ScrapItem>();

        public static void RegisterScrap(Item spawnableItem, int rarity, Levels.LevelTypes levelFlags) {
            RegisterScrap(spawnableItem, new Dictionary<Levels.LevelTypes, int> { [levelFlags] = rarity });
        }

        public static void RegisterScrap(Item spawnableItem, Dictionary<Levels.LevelTypes, int> levelRarities) {
            scrapItems.Add(new ScrapItem(spawnableItem, levelRarities));
        }
    }

    public class NetworkPrefabs
    {
        public static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();

        public static void RegisterNetworkPrefab(GameObject prefab) {
            prefabs.Add(prefab);
        }
    }

    public class Utilities
    {
        /// <summary>
        /// Only prints a message, whereas LethalLib points the prefab's audio sources at the game's
        /// mixer groups.
        /// </summary>
        public static void FixMixerGroups(GameObject prefab) {
            Console.WriteLine("FixMixerGroups: no audio mixers to fix, the game's audio is not here.");
        }
    }
}
