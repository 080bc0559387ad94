// The host's part: BepInEx creates the plug-in and Unity calls its Awake; then the scrap that
// LethalLib holds is printed, as the game would read it.
using System;
using System.Reflection;
using LethalLib.Modules;
using PocketPuh;

var plugin = new Plugin();
typeof(Plugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);

foreach (var scrap in Items.scrapItems)
    foreach (var (moon, weight) in scrap.weights)
        Console.WriteLine($"{scrap.item.name} on {moon}: {weight}");
