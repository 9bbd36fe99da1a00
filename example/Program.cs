// The start: does BepInEx's part (a GameObject gets the plugin's component, so its Awake runs) and
// the game's (the world start, then for each weather two frames, rudder hard over one way then the other).
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
if (args.Length < 2)
{
	Console.WriteLine("usage: dotnet run --project example -- SHIP WEATHER...");
	return 1;
}

new GameObject("BepInEx_Manager").AddComponent<SailingOverhaul.SailingOverhaul>();
var ship = World.Start(args[0]);
Console.WriteLine($"{ship.name}, ship HUD:");
Print(World.Hud.m_shipHudRoot.transform, "  ");
foreach (var weather in args[1..])
{
	EnvMan.instance.m_currentEnv = new EnvSetup { m_name = weather };
	foreach (var rudder in new[] { 1f, -1f })
	{
		ship.m_rudderValue = rudder;
		World.Frame(0.02f);
		var panel = World.Hud.m_shipHudRoot.transform.Find("WindHud_Bkg") as RectTransform;
		var wind = panel == null
			? "no wind HUD"
			: $"needle x {panel.Find("WindHUD").Find("WindNeedle").localPosition.x:0.#}, panel ({panel.anchoredPosition.x:0.#}, {panel.anchoredPosition.y:0.#}) scale {panel.localScale.x}";
		Console.WriteLine($"{weather}, rudder {rudder}: sail force {ship.m_sailForce:0.####}, rudder max {ship.m_rudderRotationMax:0.##}, " +
		                  $"rudder angle {ship.m_rudderAngle:0.##}, fill {World.Hud.m_rudderIndicator.fillAmount:0.####}, {wind}");
	}
}

return 0;

static void Print(Transform parent, string indent)
{
	foreach (Transform child in parent)
	{
		var size = child is RectTransform rect ? $" size {rect.sizeDelta.x}x{rect.sizeDelta.y}" : "";
		Console.WriteLine($"{indent}{child.name}{size} scale {child.localScale.x}");
		Print(child, indent + "  ");
	}
}
