// Stand-in for the BepInEx loader's plugin API: the plugin attribute and the plugin's base class,
// whose config file is named after the plugin's GUID.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx;

[AttributeUsage(AttributeTargets.Class)]
public class BepInPlugin : Attribute
{
	public BepInPlugin(string guid, string name, string version) => GUID = guid;

	public string GUID { get; }
}

public abstract class BaseUnityPlugin : MonoBehaviour
{
	// The loader reads BepInEx/config/<guid>.cfg under the working directory
	protected BaseUnityPlugin() => Config = new ConfigFile(Path.Combine("BepInEx", "config", GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));

	public ConfigFile Config { get; }
}
