/*
 * Constant plugin identifiers. Plugin's attribute uses its own modGUID, modName and modVersion
 * instead of these.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using LethalLib.Modules;
using UnityEngine;
namespace PocketPuh;

public static class PluginInfo
{
    public const string PLUGIN_GUID = "PocketPuh";
    public const string PLUGIN_NAME = "PocketPuh";
    public const string PLUGIN_VERSION = "1.0.0";
}
