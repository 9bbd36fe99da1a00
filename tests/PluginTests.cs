// The plugin keeps its state in statics, as in the game: it is loaded once, behind a cfg that sets
// what the rules need, and the tests run one at a time.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SailingOverhaul.Tests;

public sealed class PluginFixture
{
	public const string Cfg = "BepInEx/config/selnovan.SailingOverhaul.cfg";

	public PluginFixture()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Cfg)!);
		File.WriteAllText(Cfg, "[General]\nDebug = true\n[Wind]\nDefaultMean = 60\nStdDevMistyWeather = 0\nMeanSwampRainWeather = -4\nStdDevSwampRainWeather = 1\n" +
		                       "[Steer Wheel]\nRaftRange = -15\n[Scale]\nScaleWindHud = 2\nScaleIcons = 0.5\n");
		new GameObject("BepInEx_Manager").AddComponent<SailingOverhaul>();
	}
}

public class PluginTests : IClassFixture<PluginFixture>
{
	private static Ship Sail(string shipName, params string[] weathers)
	{
		var ship = World.Start(shipName);
		ship.m_rudderValue = 1;
		foreach (var weather in weathers)
		{
			EnvMan.instance.m_currentEnv = new EnvSetup { m_name = weather };
			World.Frame(0.02f);
		}

		return ship;
	}

	// The wind that gave the sail force, exp(wind / 8 - 3) with a sail of size 1
	private static float Wind(Ship ship) => 8 * (MathF.Log(ship.m_sailForce) + 3);

	private static float Limit(float wind, int range, int wide, int halfPoint) => -range * MathF.Tanh((wind - halfPoint) / wide) + 30 - range;

	private static RectTransform Child(Transform parent, string name) => (RectTransform)parent.Find(name);

	[Fact]
	public void ModEnabledFalseLeavesTheGameOwnBehaviour()
	{
		var dir = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(dir, "BepInEx/config"));
		File.WriteAllText(Path.Combine(dir, PluginFixture.Cfg), "[General]\nModEnabled = false\nDebug = true\n");
		var start = new ProcessStartInfo("dotnet", [Path.Combine(AppContext.BaseDirectory, "example.dll"), "Karve", "ThunderStorm"])
			{ WorkingDirectory = dir, RedirectStandardOutput = true };
		using var example = Process.Start(start)!;
		var output = example.StandardOutput.ReadToEnd();
		example.WaitForExit();

		Assert.Contains("ThunderStorm, rudder 1: sail force 0.625, rudder max 30, rudder angle 30, fill 0.25, no wind HUD", output);
		Assert.DoesNotContain("SailingOverhaul :", output);
	}

	[Fact]
	public void WeatherSetsTheWindOfEachSailForce()
	{
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		var clear = Sail("Karve(Clone)", "Clear").m_sailForce;
		var storm = Sail("Karve(Clone)", "ThunderStorm").m_sailForce;
		Console.SetOut(console);

		Assert.InRange(clear, 0.001f, 0.32f);
		Assert.True(storm > 0.69f);
		Assert.Contains("SailingOverhaul : Wind changed to", log.ToString());
	}

	[Fact]
	public void WindRulesCoverTheWeatherSettings()
	{
		// A zero deviation is nudged to 0.01: the wind still moves, a little
		var misty = Sail("Karve", "Misty");
		var first = Wind(misty);
		World.Frame(0.02f);
		Assert.NotEqual(first, Wind(misty));
		Assert.InRange(Wind(misty) - first, -0.1f, 0.1f);

		// A mean under 0 by three deviations is replaced by 14
		Assert.InRange(Wind(Sail("Karve", "SwampRain")), 5, 23);

		// An unknown weather takes the defaults
		Assert.True(Wind(Sail("Karve", "Foggy")) > 50);
	}

	[Fact]
	public void RudderLimitFollowsTheLocalShipCurve()
	{
		var karve = Sail("Karve", "Clear");
		Assert.Equal(Limit(Wind(karve), 15, 6, 20), karve.m_rudderRotationMax, 0.001f);
		Assert.Equal(karve.m_rudderRotationMax, karve.m_rudderAngle);

		var longShip = Sail("VikingShip", "ThunderStorm");
		Assert.Equal(Limit(Wind(longShip), 15, 10, 25), longShip.m_rudderRotationMax, 0.001f);

		// Another ship keeps the last curve
		var other = Sail("Dinghy", "ThunderStorm");
		Assert.Equal(Limit(Wind(other), 15, 10, 25), other.m_rudderRotationMax, 0.001f);

		// A ship whose rudder moves before the player has boarded keeps its own limit
		Player.m_localPlayer.m_ship = null;
		var moored = new GameObject("Karve(Clone)").AddComponent<Ship>();
		moored.CustomFixedUpdate(0.02f);
		Assert.Equal(30, moored.m_rudderRotationMax);
	}

	[Fact]
	public void RudderIndicatorIsScaledByTheLimit()
	{
		var ship = Sail("Karve", "Rain");
		ship.m_rudderValue = -0.5f;
		World.Frame(0.02f);
		Assert.Equal(0.5f * ship.m_rudderRotationMax / 30 * 0.25f, World.Hud.m_rudderIndicator.fillAmount, 0.0001f);

		// A limit over 30 (the Raft's range is -15 here) takes the full rotation
		Sail("Raft", "Rain");
		Assert.Equal(0.25f, World.Hud.m_rudderIndicator.fillAmount);
	}

	[Fact]
	public void WindHudIsBuiltUnderTheShipHud()
	{
		World.Start("Karve");
		var panel = Child(World.Hud.m_shipHudRoot.transform, "WindHud_Bkg");
		var bar = Child(panel, "WindHUD");
		var needle = Child(bar, "WindNeedle");
		var icon = Child(bar, "WindIcon");

		Assert.Equal((621f, 119f, 2f), (panel.sizeDelta.x, panel.sizeDelta.y, panel.localScale.x));
		Assert.Equal((581f, 79f), (bar.sizeDelta.x, bar.sizeDelta.y));
		Assert.Equal((48f, 105f), (needle.sizeDelta.x, needle.sizeDelta.y));
		Assert.Equal((395f, 273f, 0.5f), (icon.sizeDelta.x, icon.sizeDelta.y, icon.localScale.x));
	}

	[Fact]
	public void NeedleFollowsTheWindAndThePanelSitsTopRight()
	{
		var scaler = GameObject.Find("GUI").GetComponent<CanvasScaler>();
		scaler.scaleFactor = 0.5f;
		var ship = Sail("Karve", "Clear");
		var panel = Child(World.Hud.m_shipHudRoot.transform, "WindHud_Bkg");
		var needle = Child(Child(panel, "WindHUD"), "WindNeedle");
		Assert.Equal(581 * Wind(ship) / 50 - 290.5f, needle.localPosition.x, 0.01f);
		Assert.Equal((2f, (3840 - 621 * 2) / 2f, -(2160 - 119 * 2) / 2f), (panel.localScale.x, panel.anchoredPosition.x, panel.anchoredPosition.y));

		// Past 50 the needle is pinned at the right end
		EnvMan.instance.m_currentEnv = new EnvSetup { m_name = "Foggy" };
		World.Frame(0.02f);
		scaler.scaleFactor = 1;
		Assert.Equal(290.5f, needle.localPosition.x);
	}
}
