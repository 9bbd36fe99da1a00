using System;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using JetBrains.Annotations;
using MathNet.Numerics.Distributions;
using Mono.Cecil.Cil;
using MonoMod.Cil;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace SailingOverhaul;

[BepInPlugin(ModID, Modname, ModVersion)]
public class SailingOverhaul : BaseUnityPlugin
{
	// let's define our metadata
	private const string ModID = "selnovan.SailingOverhaul";

	private const string Modname = "Sailing Overhaul";
	private const string ModVersion = "1.0.1";
	private const float MAXAngle = 30f;
	private const float MAXWindBar = 50f;
	private static string? _currentEnv;
	private static float _wind;
	private static float _windFix;
	private static float _mu;
	private static float _sigma;
	private static readonly Random Random = new();
	private static int _range;
	private static int _wide;
	private static int _xAxisMovement;
	private static float _yAxisMovement;
	private static float _currRudderAngle;
	private static float _maxRudderAngle;
	private static GameObject? _needleObject;
	private static GameObject? _windBarObject;

	//Config entries
	private static ConfigEntry<bool>? _modEnabled;

	private static ConfigEntry<bool>? _isDebug;
	private static ConfigEntry<int>? _randomVariation;
	private static ConfigEntry<float>? _windFactor;
	private static ConfigEntry<float>? _muDefault;
	private static ConfigEntry<float>? _sigmaDefault;
	private static ConfigEntry<float>? _muClearWeather;
	private static ConfigEntry<float>? _sigmaClearWeather;
	private static ConfigEntry<float>? _muMistyWeather;
	private static ConfigEntry<float>? _sigmaMistyWeather;
	private static ConfigEntry<float>? _muTClearWeather;
	private static ConfigEntry<float>? _sigmaTClearWeather;
	private static ConfigEntry<float>? _muLRainWeather;
	private static ConfigEntry<float>? _sigmaLRainWeather;
	private static ConfigEntry<float>? _muRainWeather;
	private static ConfigEntry<float>? _sigmaRainWeather;
	private static ConfigEntry<float>? _muThunderStormWeather;
	private static ConfigEntry<float>? _sigmaThunderStormWeather;
	private static ConfigEntry<float>? _muSwampRainWeather;
	private static ConfigEntry<float>? _sigmaSwampRainWeather;
	private static ConfigEntry<int>? _rangeRaft;
	private static ConfigEntry<int>? _wideRaft;
	private static ConfigEntry<int>? _xAxisMovRaft;
	private static ConfigEntry<int>? _rangeKarve;
	private static ConfigEntry<int>? _wideKarve;
	private static ConfigEntry<int>? _xAxisMovKarve;
	private static ConfigEntry<int>? _rangeVikingShip;
	private static ConfigEntry<int>? _wideVikingShip;
	private static ConfigEntry<int>? _xAxisMovVikingShip;
	private static ConfigEntry<float>? _scaleBar;
	private static ConfigEntry<float>? _scaleIcons;

	[UsedImplicitly]
	private void Awake()
	{
		AwakeConfig();

		if (!_modEnabled!.Value) return;

		IL.Ship.GetSailForce += GetSailForceILFix;
		On.Ship.UpdateRudder += UpdateRudderOnFix;
		IL.Hud.UpdateShipHud += UpdateShipHudILFix;
		On.Hud.Awake += HudAwakeOnFix;
		On.Hud.UpdateShipHud += UpdateShipHudOnFix;
	}

	// Apply the Dynamic Wind Speed
	private static void GetSailForceILFix(ILContext il)
	{
		var c = new ILCursor(il);

		// Find when the windfactor is ready to apply (exp(wind/8.0f - 3.0f) and pop it away)
		c.GotoNext(
			x => x.MatchLdcR4(out _),
			x => x.MatchLdcR4(out _),
			x => x.MatchLdloc(out _),
			x => x.MatchCall(out _),
			x => x.MatchStloc(out _)
		);

		// The matched sequence is two float constants, a local load, a call and a store;
		// stepping 4 lands just before the store, so the call's result is still on the stack
		// to be discarded and replaced with our own value.
		c.Index += 4;

		// Drops the value the game computed so the stack holds nothing extra when our delegate's
		// return value is pushed in its place and then stored to the same local.
		c.Emit(OpCodes.Pop);

		// The float returned by UpdateShipWind becomes the value the original stloc writes, so the
		// rest of GetSailForce uses the randomized wind factor.
		c.EmitDelegate(UpdateShipWind);

		Dbgl("GetSailForce patched successfully!", true);
	}


	// Patch the UpdateShipHud method
	private static void UpdateShipHudILFix(ILContext il)
	{
		var c = new ILCursor(il);

		// Look for the method call
		c.GotoNext(
			x => x.MatchLdarg(0),
			x => x.MatchLdfld(out _),
			x => x.MatchLdloc(out _),
			x => x.MatchLdcR4(out _),
			x => x.MatchMul(),
			x => x.MatchCallvirt(out _)
		);

		// Find the instruction to load the float m_rudderPaddle (m_nview.GetZDO().GetFloat("rudder", 0f);)
		c.Index += 3;

		// We got rid of the variable we were going to use - deleting that push instruction safely
		// is quite easy.
		c.Next!.OpCode = OpCodes.Nop;

		// Let's set our own `num` variable, with Rudder Rotation Fix
		c.EmitDelegate(ScaledRudderRotationFix);

		// Look for the method call
		c.GotoNext(
			x => x.MatchLdarg(0),
			x => x.MatchLdfld(out _),
			x => x.MatchLdloc(out _),
			x => x.MatchNeg(),
			x => x.MatchLdcR4(out _),
			x => x.MatchMul(),
			x => x.MatchCallvirt(out _)
		);

		// Find the instruction to load the float m_rudderPaddle (m_nview.GetZDO().GetFloat("rudder", 0f);)
		c.Index += 4;

		// We got rid of the variable we were going to use - deleting that push instruction safely
		// is quite easy.
		c.Next!.OpCode = OpCodes.Nop;

		// Let's set our own `num` variable, with Rudder Rotation Fix
		c.EmitDelegate(ScaledRudderRotationFix);

		Dbgl("UpdateShipHud patched successfully!", true);
	}

	// Fix the Rotation degree in the Steer wheel

	private static float RudderRotationFix()
	{
		// Ratio of the current wind-limited rudder angle to the 30 degree ceiling; e.g. a limit of
		// 15 degrees gives 0.5.
		var support = _maxRudderAngle / MAXAngle;
		// Outside 0..1 the full rotation of 1 is used instead of a clamped value; this covers a
		// zero or negative curve result as well as one above 30.
		if (support is < 0 or > 1) // It shouldn't happen, but just in case
		{
			return 1;
		}

		// With a ratio already inside 0..1, Lerp(0, 1, x) returns x unchanged.
		var result = Mathf.Lerp(0, 1, support);
		Dbgl($"Rudder Rotation Fix: {result}", true);
		return result;
	}

	private static float ScaledRudderRotationFix()
	{
		// Scaled by 0.25 because it replaces the value the HUD multiplies by its own constant;
		// e.g. a 15 degree limit yields 0.125.
		return RudderRotationFix() * 0.25f;
	}

	private static void UpdateWindMeanAndSigma()
	{
		// Mean and sigma are drawn once per environment name; while the name is unchanged the
		// earlier draw, including its random offset, stays in place.
		if (!string.IsNullOrWhiteSpace(_currentEnv) && _currentEnv!.Equals(EnvMan.instance.GetCurrentEnvironment().m_name))
			return;

		switch (EnvMan.instance.GetCurrentEnvironment().m_name)
		{
			case "Clear":
				_mu = _muClearWeather!.Value;
				_sigma = _sigmaClearWeather!.Value;
				break;
			case "Misty":
				_mu = _muMistyWeather!.Value;
				_sigma = _sigmaMistyWeather!.Value;
				break;
			case "Twilight_Clear":
				_mu = _muTClearWeather!.Value;
				_sigma = _sigmaTClearWeather!.Value;
				break;
			case "Rain":
				_mu = _muRainWeather!.Value;
				_sigma = _sigmaRainWeather!.Value;
				break;
			case "LightRain":
				_mu = _muLRainWeather!.Value;
				_sigma = _sigmaLRainWeather!.Value;
				break;
			case "ThunderStorm":
				_mu = _muThunderStormWeather!.Value;
				_sigma = _sigmaThunderStormWeather!.Value;
				break;
			case "SwampRain":
				_mu = _muSwampRainWeather!.Value;
				_sigma = _sigmaSwampRainWeather!.Value;
				break;
			default:
				_mu = _muDefault!.Value;
				_sigma = _sigmaDefault!.Value;
				break;
		}

		// A zero standard deviation is nudged to 0.01 so the normal distribution stays defined.
		if (_sigma == 0)
			_sigma += 0.01f;

		// If even mean plus three sigma is negative, almost every sample would be below zero and
		// the sampling loop in UpdateShipWind could spin for a long time, so the mean falls back
		// to 14.
		if (_mu + 3 * _sigma < 0) //Try to guess a maximum wind using 3 sigma
			_mu = 14;

		// The mean is truncated to int and then shifted by a random offset. Random.Next's upper
		// bound is exclusive, so with variation 5 and mean 8 the result is 3..12. With variation 0
		// both bounds match and Next returns the lower bound.
		_mu = Random.Next((int)_mu - _randomVariation!.Value, (int)_mu + _randomVariation.Value);

		// Recorded only after a successful update, so the next call skips recalculation until the
		// weather name changes.
		_currentEnv = EnvMan.instance.GetCurrentEnvironment().m_name;

		Dbgl($"Environment changed to: {_currentEnv}. New mu: {_mu} and sigma: {_sigma}", true);
	}

	//Calculate a valid normalDist sample
	private static float UpdateShipWind()
	{
		UpdateWindMeanAndSigma(); //Update Norm Dis mean and sigma only if EnvMan changes

		// Only reachable when the environment name is blank; in that case the last computed factor
		// is reused.
		if (string.IsNullOrWhiteSpace(_currentEnv))
		{
			return _windFix;
		}

		float sample;
		// Resamples until the draw is non-negative. A draw that is approximately equal to the
		// current wind is accepted but leaves _wind as it was.
		do
		{
			sample = (float)Normal.Sample(Random, _mu, _sigma);

			// FixedWind is a float, Sample is a double and for big numbers the algorithm does not work. _wind is a float.

			if (sample >= 0 && !Mathf.Approximately(_wind, sample)) // Find the first valid sample (>= 0)
			{
				_wind = sample;
				Dbgl($"Wind changed to: {_wind}", true);
			}
		} while (sample < 0);

		// Applies exp(wind / factor - 3). With the default factor 8, a wind of 24 gives exp(0) = 1
		// and a wind of 8 gives exp(-2) ≈ 0.135; lowering the factor grows this value sharply.
		_windFix = Mathf.Exp(_wind / _windFactor!.Value - 3.0f);

		return _windFix;
	}

	//Get Local Ship Name to give custom needle rotation behaviour
	private static void GetLocalShipName()
	{
		var ship = Ship.GetLocalShip();
		// Without a local ship the previous curve settings stay as they were.
		if (!ship) return;

		// Matched against instantiated prefab names; any other ship keeps whatever curve was set
		// last.
		switch (ship.name)
		{
			case "Raft(Clone)":
				_range = _rangeRaft!.Value;
				_wide = _wideRaft!.Value;
				_xAxisMovement = _xAxisMovRaft!.Value;
				break;

			case "Karve(Clone)":
				_range = _rangeKarve!.Value;
				_wide = _wideKarve!.Value;
				_xAxisMovement = _xAxisMovKarve!.Value;
				break;

			case "VikingShip(Clone)":
				_range = _rangeVikingShip!.Value;
				_wide = _wideVikingShip!.Value;
				_xAxisMovement = _xAxisMovVikingShip!.Value;
				break;
		}

		// Sets the curve centre so that the top of the tanh curve reaches 30 degrees; e.g. range
		// 15 gives 15, so the limit runs from 30 down to 0.
		_yAxisMovement = MAXAngle - _range;

		Dbgl($"Local ship detected: {ship.name}. Range: {_range}, Width: {_wide}, CentreX: {_xAxisMovement}, CentreY: {_yAxisMovement}", true);
	}

	//Update need X axis position
	private static void UpdateNeedle()
	{
		float normalizedWind;

		// Winds above 50 pin the needle at the right end of the bar; e.g. 25 knots puts it
		// halfway.
		if (_wind <= MAXWindBar)
			normalizedWind = _wind / MAXWindBar;
		else
			normalizedWind = 1;


		Dbgl($"normalizedWind: {normalizedWind}", true);

		var spriteRect = _windBarObject!.GetComponent<Image>().sprite.rect;

		var scaleFactor = GameObject.Find("GUI").GetComponent<CanvasScaler>().scaleFactor;

		var parent = _windBarObject.transform.parent;

		// Moves the needle along the sprite's width, measured from the centre of the bar: 0 wind
		// sits at -width/2 and full-scale wind at +width/2, both offset by the sprite rect's x.
		_needleObject!.GetComponent<RectTransform>().localPosition = Vector3.right * spriteRect.x + Vector3.right * spriteRect.width * normalizedWind -
		                                                             Vector3.right * spriteRect.width / 2; //Set needle's position

		parent.GetComponent<RectTransform>().localScale = Vector3.one * _scaleBar!.Value; //Set Wind Bar scale

		// Screen size is divided by the canvas scale factor to get canvas units. The 40 matches
		// the padding added to the background in HudAwakeOnFix, so the scaled panel touches the
		// top-right corner.
		parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(
			(Screen.width / scaleFactor - (_windBarObject.GetComponent<Image>().sprite.texture.width + 40) * _scaleBar.Value) / 2,
			-(Screen.height / scaleFactor - (_windBarObject.GetComponent<Image>().sprite.texture.height + 40) * _scaleBar.Value) / 2); //Set Wind Bar Position - Top Right of the screen
	}

	//Fix the Rudder angle for every Ship
	private static void UpdateRudderOnFix(On.Ship.orig_UpdateRudder orig, Ship self, float dt, bool havecontrollingplayer)
	{
		//Set Local Ship
		GetLocalShipName();

		// Only the ship the player is on takes its curve; any other ship, and every ship before
		// one is boarded, keeps its own limit.
		if (self != Ship.GetLocalShip())
		{
			orig(self, dt, havecontrollingplayer);
			return;
		}

		//Calculate a Max Angle from windKnots
		_maxRudderAngle = -_range * (float)Math.Tanh((_wind - _xAxisMovement) / _wide) + _yAxisMovement; //Fix(limit) the rudder angle for vikingShips

		//Set Max rudder rotation
		self.m_rudderRotationMax = _maxRudderAngle; //This method allows modded ships to keep handling native rudder rotation of 90 degrees

		//Get rudder angle
		_currRudderAngle = self.GetRudderValue() * self.m_rudderRotationMax;
		Dbgl($"Rudder Rotation Angle: {_currRudderAngle} / {_maxRudderAngle}", true);

		orig(self, dt, havecontrollingplayer);
	}

	//Set another sprite over the Ship Hud depending on the wind knots
	private static void HudAwakeOnFix(On.Hud.orig_Awake orig, Hud self)
	{
		orig(self); //Setup main HUD

		// Images are read from an Images folder beside the plugin DLL; if a file is missing,
		// ReadAllBytes throws and the wind HUD isn't built.
		string modLocation = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, "Images");

		//Load Wind bar asset and convert it to a sprite
		var texWind = new Texture2D(581, 79, TextureFormat.RGBA32, true, true);
		var rawWind = File.ReadAllBytes(Path.Combine(modLocation, "WindBar.png"));
		// LoadImage resizes the texture to the PNG's real size, so the sizes used afterwards come
		// from the file, not from the constructor.
		texWind.LoadImage(rawWind);

		//Load needle asset and convert it to a sprite
		var texNeedle = new Texture2D(48, 105, TextureFormat.RGBA32, true, true);
		var rawNeedle = File.ReadAllBytes(Path.Combine(modLocation, "Needle.png"));
		texNeedle.LoadImage(rawNeedle);

		//Load wind icon asset and convert it to a sprite
		var texWindIcon = new Texture2D(395, 273, TextureFormat.RGBA32, true, true);
		var rawWindIcon = File.ReadAllBytes(Path.Combine(modLocation, "WindKnotsIcon.png"));
		texWindIcon.LoadImage(rawWindIcon);

		//Load Rudder icon asset and convert it to a sprite
		var texRudderIcon = new Texture2D(226, 271, TextureFormat.RGBA32, true, true);
		var rawRudderIcon = File.ReadAllBytes(Path.Combine(modLocation, "RudderAngleIcon.png"));
		texRudderIcon.LoadImage(rawRudderIcon);

		//Create sprites
		var spriteWindBar = Sprite.Create(texWind, new Rect(0, 0, texWind.width, texWind.height), Vector2.zero);
		var spriteNeedle = Sprite.Create(texNeedle, new Rect(0, 0, texNeedle.width, texNeedle.height), Vector2.zero);
		var spriteWindIcon = Sprite.Create(texWindIcon, new Rect(0, 0, texWindIcon.width, texWindIcon.height), Vector2.zero);
		var spriteRudderIcon = Sprite.Create(texRudderIcon, new Rect(0, 0, texRudderIcon.width, texRudderIcon.height), Vector2.zero);

		//Copy the background of the player's inventory panel
		GameObject go = Instantiate(InventoryGui.instance.m_player.Find("Bkg").gameObject, self.m_shipHudRoot.transform);
		go.name = "WindHud_Bkg";
		RectTransform rtWindHud = go.transform as RectTransform;
		rtWindHud.anchoredPosition = Vector2.zero;
		rtWindHud.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, texWind.width + 40);
		rtWindHud.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, texWind.height + 40);

		rtWindHud.localScale = Vector3.one * _scaleBar!.Value; //Set Wind Hud scale

		//Create the WindBar
		var goWindBar = new GameObject();
		goWindBar.name = "WindHUD";
		// Kept in a static so UpdateNeedle can reach it every frame. UpdateNeedle dereferences it,
		// so it must exist before the first UpdateShipHud call.
		_windBarObject = goWindBar;
		var rtWindBar = _windBarObject.AddComponent<RectTransform>();
		rtWindBar.SetParent(rtWindHud.transform);
		rtWindBar.sizeDelta = new Vector2(texWind.width, texWind.height);
		rtWindBar.anchoredPosition = Vector2.zero;
		rtWindBar.localScale = Vector3.one;
		var img = _windBarObject.AddComponent<Image>();
		img.sprite = spriteWindBar;
		img.preserveAspect = true;

		//Create the Needle
		var goNeedle = new GameObject();
		goNeedle.name = "WindNeedle";
		_needleObject = goNeedle;
		var rtWindNeedle = _needleObject.AddComponent<RectTransform>();
		rtWindNeedle.SetParent(rtWindBar.transform);
		rtWindNeedle.sizeDelta = new Vector2(texNeedle.width, texNeedle.height);
		// The bar's anchoredPosition was just set to zero, so this evaluates to zero; the needle
		// starts centred until UpdateNeedle moves it.
		rtWindNeedle.anchoredPosition = Vector2.left * rtWindBar.anchoredPosition.x / 2;
		rtWindNeedle.localScale = Vector3.one;
		var imgN = _needleObject.AddComponent<Image>();
		imgN.sprite = spriteNeedle;
		imgN.preserveAspect = true;

		//Create the Icon
		var goWindIcon = new GameObject();
		goWindIcon.name = "WindIcon";
		var rtWindIcon = goWindIcon.AddComponent<RectTransform>();
		rtWindIcon.SetParent(rtWindBar.transform);
		rtWindIcon.sizeDelta = new Vector2(texWindIcon.width, texWindIcon.height);
		rtWindIcon.anchoredPosition = Vector2.zero;
		rtWindIcon.localScale = Vector3.one * _scaleIcons!.Value;
		var imgI = goWindIcon.AddComponent<Image>();
		imgI.sprite = spriteWindIcon;
		imgI.preserveAspect = true;
		//END add WindBar and Needle GameObjects

		Dbgl("Added components to the ShipHud", true);
	}

	private static void UpdateShipHudOnFix(On.Hud.orig_UpdateShipHud orig, Hud self, Player player, float dt)
	{
		// The original runs first so the needle and panel placement are applied after the game's
		// own HUD layout for this frame.
		orig(self, player, dt);
		UpdateNeedle();
	}

	private static void Dbgl(string str = "", bool pref = true)
	{
		// Called from per-frame hooks, so debug output produces several log lines every frame.
		if (_isDebug!.Value)
			Debug.Log((pref ? typeof(SailingOverhaul).Namespace + " : " : "") + str);
	}

	private void AwakeConfig()
	{
		// Bound before the hooks in Awake; every later Value read assumes these entries exist.
		_modEnabled = Config.Bind("General", "ModEnabled", true, "Enable this mod");
		_isDebug = Config.Bind("General", "Debug", false, "Enable debug");
		_randomVariation = Config.Bind("Wind Settings", "RandomVariation", 5, "Variation of the mean for each weather. E.g. (+- 5). \nSet to 0, to use the mean");
		_windFactor = Config.Bind("Wind Settings", "InverseWindFactor", 8.0f, "Wind speed factor. The higher the value, the lower the wind, since this factor divides. \nBEWARE: " +
		                                                                      "SET THIS VALUE WITH CAUTION. THIS VALUE IS IN AN EXPONENTIAL FUNCTION, SMALL CHANGES IN THE OVERALL CONFIGURATION MAY LEAD TO VERY HIGH CHANGES WHILE NAVIGATING");

		_muDefault = Config.Bind("Wind", "DefaultMean", 14.0f, "Default Mean knots if the weather is not in the list below.");
		_sigmaDefault = Config.Bind("Wind", "DefaultMStdDev", 1.0f, "Default Standard Deviation when the weather does not match any of the below weathers");

		_muClearWeather = Config.Bind("Wind", "MeanClearWeather", 8.0f, "Mean knots when weather is Clear");
		_sigmaClearWeather = Config.Bind("Wind", "StdDevClearWeather", 0.7f, "Standard deviation when weather is Clear");

		_muMistyWeather = Config.Bind("Wind", "MeanMistyWeather", 6.0f, "Mean knots when weather is Misty");
		_sigmaMistyWeather = Config.Bind("Wind", "StdDevMistyWeather", 0.9f, "Standard deviation when weather is Misty");

		_muTClearWeather = Config.Bind("Wind", "MeanTwilightClearWeather", 10.0f, "Mean knots when weather is Twilight Clear");
		_sigmaTClearWeather = Config.Bind("Wind", "StdDevTwilightClearWeather", 1.0f, "Standard deviation when weather is Twilight Clear");

		_muLRainWeather = Config.Bind("Wind", "MeanLightRainWeather", 15f, "Mean knots when weather is Light Rain");
		_sigmaLRainWeather = Config.Bind("Wind", "StdDevLightRainWeather", 0.8f, "Standard deviation when weather is Light Rain");

		_muRainWeather = Config.Bind("Wind", "MeanRainWeather", 20f, "Mean knots when weather is Rain");
		_sigmaRainWeather = Config.Bind("Wind", "StdDevRainWeather", 1.2f, "Standard deviation when weather is Rain");

		_muThunderStormWeather = Config.Bind("Wind", "MeanThunderStormWeather", 30.0f, "Mean knots when weather is Thunder Storm");
		_sigmaThunderStormWeather = Config.Bind("Wind", "StdDevThunderStormWeather", 0.95f, "Standard deviation when weather is Thunder Storm");

		_muSwampRainWeather = Config.Bind("Wind", "MeanSwampRainWeather", 4.0f, "Mean knots when weather is Swamp Rain");
		_sigmaSwampRainWeather = Config.Bind("Wind", "StdDevSwampRainWeather", 2.0f, "Standard deviation when weather is Swamp Rain");

		_rangeRaft = Config.Bind("Steer Wheel", "RaftRange", 12, "Difference between the max angle of rotation depending on the wind. \nE.g. Range 12 => max angle will vary from 30 to 6 " +
		                                                         "\nRange 15 => max angle will vary from 30 to 0");
		_wideRaft = Config.Bind("Steer Wheel", "RaftWide", 6, "How steep the change is between the max ranges depending on the wind. \nE.g. Range 15, Wide 1, XPointOfChange = 15 => " +
		                                                      "max angle will be 30 at 14 knots, 15 at 15 knots and at 0 at 16 knots " +
		                                                      "\nRange 15, wide 10, XPointOfChange 15 => max angle will be 30 at 5 knots, 15 at 15 knots and 0 at 25 knots");
		_xAxisMovRaft = Config.Bind("Steer Wheel", "RaftHalfPointOfChange", 15, "The amount of knots where the max range has been divided by half. \nE.g. Range 15, Wide 10, XPointOfChange 15 =>" +
		                                                                        " max angle will be 30 at 5 knots, 15 at 15 knots and at 0 at 25 knots " +
		                                                                        "\nE.g. Range 15, Wide 10, XPointOfChange 20 => max angle will be 30 at 10 knots, 15 at 20 knots and at 0 at 30 knots");

		_rangeKarve = Config.Bind("Steer Wheel", "KarveRange", 15, "Difference between the max angle of rotation depending on the wind. \nE.g. Range 12 => max angle will vary from 30 to 6 " +
		                                                           "\nRange 15 => max angle will vary from 30 to 0");
		_wideKarve = Config.Bind("Steer Wheel", "KarveWide", 6, "How steep the change is between the max ranges depending on the wind. \nE.g. Range 15, Wide 1, XPointOfChange = 15 => " +
		                                                        "max angle will be 30 at 14 knots, 15 at 15 knots and at 0 at 16 knots " +
		                                                        "\nRange 15, wide 10, XPointOfChange 15 => max angle will be 30 at 5 knots, 15 at 15 knots and 0 at 25 knots");
		_xAxisMovKarve = Config.Bind("Steer Wheel", "KarveHalfPointOfChange", 20, "The amount of knots where the max range has been divided by half. \nE.g. Range 15, Wide 10, XPointOfChange 15 =>" +
		                                                                          " max angle will be 30 at 5 knots, 15 at 15 knots and at 0 at 25 knots " +
		                                                                          "\nE.g. Range 15, Wide 10, XPointOfChange 20 => max angle will be 30 at 10 knots, 15 at 20 knots and at 0 at 30 knots");

		_rangeVikingShip = Config.Bind("Steer Wheel", "LongShipRange", 15, "Difference between the max angle of rotation depending on the wind. \nE.g. Range 12 => max angle will vary from 30 to 6 " +
		                                                                   "\nRange 15 => max angle will vary from 30 to 0");
		_wideVikingShip = Config.Bind("Steer Wheel", "LongShipWide", 10, "How steep the change is between the max ranges depending on the wind. \nE.g. Range 15, Wide 1, XPointOfChange = 15 => " +
		                                                                 "max angle will be 30 at 14 knots, 15 at 15 knots and at 0 at 16 knots " +
		                                                                 "\nRange 15, wide 10, XPointOfChange 15 => max angle will be 30 at 5 knots, 15 at 15 knots and 0 at 25 knots");
		_xAxisMovVikingShip = Config.Bind("Steer Wheel", "LongShipHalfPointOfChange", 25, "The amount of knots where the max range has been divided by half. \nE.g. Range 15, Wide 10, XPointOfChange 15 =>" +
		                                                                                  " max angle will be 30 at 5 knots, 15 at 15 knots and at 0 at 25 knots " +
		                                                                                  "\nE.g. Range 15, Wide 10, XPointOfChange 20 => max angle will be 30 at 10 knots, 15 at 20 knots and at 0 at 30 knots");

		_scaleBar = Config.Bind("Scale", "ScaleWindHud", 1.0f, "Scales Wind Hud");
		_scaleIcons = Config.Bind("Scale", "ScaleIcons", 1.0f, "Scales Wind Hud Icons");
	}
}
