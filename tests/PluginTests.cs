using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LethalLib.Modules;
using PocketPuh;
using Xunit;
using static LethalLib.Modules.Levels.LevelTypes;

// One class: the tests share LethalLib's list, ModConfig and the console, so they run one by one.
public class PluginTests
{
    /// <summary>
    /// Starts the plug-in's Awake through Start with chosen config text and bundle content, then
    /// checks what it registered with LethalLib's scrap list, what it logged and what it wrote back
    /// to the config file. Start deletes the config file and the bundle and clears the scrap list
    /// before each run, so a test sees only its own registration. The cases cover a first start
    /// with defaults, the global weight switch, malformed moon entries, and a missing bundle or
    /// prefab.
    /// </summary>
    const string ConfigPath = "BepInEx/config/dev.jdoe.PocketPuh.cfg";

    // Writes the settings (none where null) and the bundle next to PocketPuh.dll (none where null),
    // then starts the plug-in as the host does and returns what it logged.
    static string Start(string settings, string bundle = "PocketPuh") {
        Directory.CreateDirectory("BepInEx/config");
        // Deleting first means a null settings string leaves no file, so Bind writes the defaults
        // back, which the last assertion of the first test reads.
        File.Delete(ConfigPath);
        if (settings != null)
            File.WriteAllText(ConfigPath, "[PocketPuh]\n" + settings);
        // Per the UnityEngine stub the bundle is a text file of asset names, so the default
        // content lets the PocketPuh prefab load and "Other" leaves it missing.
        var bundlePath = Path.Combine(Path.GetDirectoryName(typeof(Plugin).Assembly.Location), "pocketpuhassets");
        File.Delete(bundlePath);
        if (bundle != null)
            File.WriteAllText(bundlePath, bundle);
        // The list is static, so without clearing it Assert.Single would also see scrap from
        // earlier runs.
        Items.scrapItems.Clear();
        var log = new StringWriter();
        Console.SetOut(log);
        typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Plugin(), null);
        return log.ToString();
    }

    [Fact]
    public void FirstStartRegistersTheDefaultMoons() {
        var log = Start(null);

        var scrap = Assert.Single(Items.scrapItems);
        Assert.Equal(new Dictionary<Levels.LevelTypes, int> { [AssuranceLevel] = 7, [RendLevel] = 12, [MarchLevel] = 7 }, scrap.weights);
        Assert.Contains(scrap.item.spawnPrefab, NetworkPrefabs.prefabs);
        Assert.Contains("Spawn Moons: [AssuranceLevel, 7], [RendLevel, 12], [MarchLevel, 7]", log);
        Assert.Contains("Spawn Moons = Assurance-7,Rend-12,March-7", File.ReadAllText(ConfigPath));
    }

    [Fact]
    public void GlobalSpawnWeightRegistersOnAllMoons() {
        var log = Start("Global Spawn Weight = true\nSpawn Weight = 20\n");

        Assert.Equal(new Dictionary<Levels.LevelTypes, int> { [All] = 20 }, Assert.Single(Items.scrapItems).weights);
        Assert.DoesNotContain("Moon name:", log);
    }

    [Fact]
    public void BadSpawnMoonEntriesAreSkippedAndNamed() {
        var log = Start("Spawn Moons = -5,Vow,Dine-x,rend-5,Titan-1,Titan-9,Rend-12-3\n");

        Assert.Contains("Moon name error, (Entry: 1)", log);
        Assert.Contains("Moon spawn weight error, (Entry: 2)", log);
        Assert.Contains("Moon spawn weight error, (Entry: 3)", log);
        Assert.Contains("Vanilla moon 'rend' has no LevelType mapping.", log);
        // Titan keeps 9, the later of its two entries, and Rend-12-3 still counts as Rend with
        // weight 12.
        Assert.Equal(new Dictionary<Levels.LevelTypes, int> { [TitanLevel] = 9, [RendLevel] = 12 }, Assert.Single(Items.scrapItems).weights);
    }

    [Fact]
    public void MissingBundleOrPrefabRegistersNothing() {
        Assert.Contains("Failed to load PocketPuh Assets", Start(null, bundle: null));
        Assert.Empty(Items.scrapItems);

        Assert.Contains("Failed to load PocketPuh Prefab", Start(null, bundle: "Other"));
        Assert.Empty(Items.scrapItems);
    }
}
