// Stand-in for BepInEx's config file: reads [Section] and Key = Value lines; a key the file lacks
// keeps its default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BepInEx.Configuration;

public class ConfigFile
{
	private readonly Dictionary<(string Section, string Key), string> _values = new();

	public ConfigFile(string path)
	{
		if (!File.Exists(path)) return;
		var section = "";
		foreach (var line in File.ReadAllLines(path).Select(l => l.Trim()))
		{
			if (line.StartsWith("[") && line.EndsWith("]"))
				section = line[1..^1].Trim();
			else if (!line.StartsWith("#") && line.IndexOf('=') is var equals and > 0)
				_values[(section, line[..equals].Trim())] = line[(equals + 1)..].Trim();
		}
	}

	/// <summary>
	/// Unlike BepInEx, this stub writes no file, ignores the description and makes a new entry per
	/// call.
	/// </summary>
	public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
		new(_values.TryGetValue((section, key), out var text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue);
}

public class ConfigEntry<T>
{
	internal ConfigEntry(T value) => Value = value;

	public T Value { get; set; }
}
