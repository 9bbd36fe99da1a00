// Stand-in for the game: the classes the plugin reads and hooks, with plain bodies, and the world
// start and frame that set and run the scene a level would hold.
using System;
using MonoMod.Cil;
using UnityEngine;
using UnityEngine.UI;

public class EnvSetup
{
	public string m_name = "";
}

public class EnvMan : MonoBehaviour
{
	public static EnvMan instance;
	public EnvSetup m_currentEnv = new();
	public float m_windIntensity = 0.5f;

	private void Awake() => instance = this;

	public EnvSetup GetCurrentEnvironment() => m_currentEnv;
}

public class InventoryGui : MonoBehaviour
{
	public static InventoryGui instance;
	public RectTransform m_player;

	private void Awake() => instance = this;
}

public class Player : MonoBehaviour
{
	public static Player m_localPlayer;

	// The ship the player is aboard and steers
	public Ship m_ship;

	public Ship GetControlledShip() => m_ship;
}

public class Ship : MonoBehaviour
{
	internal static readonly HookChain<Func<Ship, float, float, float>> GetSailForceHooks = new(typeof(Ship), nameof(GetSailForceBody));
	internal static readonly HookChain<On.Ship.orig_UpdateRudder> UpdateRudderHooks = new(typeof(Ship), nameof(UpdateRudderBody));
	public float m_rudderRotationMax = 30f;
	public float m_rudderValue;
	public float m_rudderAngle;
	public float m_sailForce;

	public static Ship GetLocalShip() => Player.m_localPlayer ? Player.m_localPlayer.m_ship : null;

	public float GetRudderValue() => m_rudderValue;

	public void CustomFixedUpdate(float dt)
	{
		m_sailForce = GetSailForce(1f, dt);
		UpdateRudder(dt, true);
	}

	public float GetSailForce(float sailSize, float dt) => GetSailForceHooks.Run(this, sailSize, dt);

	private float GetSailForceBody(float sailSize, float dt)
	{
		var windIntensity = EnvMan.instance.m_windIntensity;
		var windFactor = Mathf.Lerp(0.25f, 1f, windIntensity);
		return sailSize * windFactor;
	}

	public void UpdateRudder(float dt, bool haveControllingPlayer) => UpdateRudderHooks.Run(this, dt, haveControllingPlayer);

	private void UpdateRudderBody(float dt, bool haveControllingPlayer) => m_rudderAngle = GetRudderValue() * m_rudderRotationMax;
}

public class Hud : MonoBehaviour
{
	internal static readonly HookChain<On.Hud.orig_Awake> AwakeHooks = new(typeof(Hud), nameof(AwakeBody));
	internal static readonly HookChain<On.Hud.orig_UpdateShipHud> UpdateShipHudHooks = new(typeof(Hud), nameof(UpdateShipHudBody));
	public GameObject m_shipHudRoot;
	public Image m_rudderIndicator;

	private void Awake() => AwakeHooks.Run(this);

	private void AwakeBody()
	{
		m_shipHudRoot = new GameObject("ShipHud");
		m_shipHudRoot.AddComponent<RectTransform>().SetParent(GameObject.Find("GUI").transform);
		m_rudderIndicator = new GameObject("RudderIndicator").AddComponent<Image>();
		m_rudderIndicator.transform.SetParent(m_shipHudRoot.transform);
	}

	public void UpdateShipHud(Player player, float dt) => UpdateShipHudHooks.Run(this, player, dt);

	private void UpdateShipHudBody(Player player, float dt)
	{
		var ship = player.GetControlledShip();
		m_shipHudRoot.SetActive(ship);
		if (!ship) return;
		var rudderValue = ship.GetRudderValue();
		if (rudderValue > 0)
			m_rudderIndicator.fillAmount = rudderValue * 0.25f;
		else
			m_rudderIndicator.fillAmount = -rudderValue * 0.25f;
	}
}

public static class World
{
	public static Hud Hud;

	// The local player aboard a ship named as an instantiated prefab
	public static Ship Start(string shipName)
	{
		new GameObject("GUI").AddComponent<CanvasScaler>();
		var playerPanel = new GameObject("Player").AddComponent<RectTransform>();
		new GameObject("Bkg").AddComponent<RectTransform>().SetParent(playerPanel);
		new GameObject("InventoryGui").AddComponent<InventoryGui>().m_player = playerPanel;
		new GameObject("_GameMain").AddComponent<EnvMan>();
		Player.m_localPlayer = new GameObject("Player").AddComponent<Player>();
		Player.m_localPlayer.m_ship = new GameObject(shipName + "(Clone)").AddComponent<Ship>();
		Hud = new GameObject("Hud").AddComponent<Hud>();
		return Player.m_localPlayer.m_ship;
	}

	// Each ship's sail force, then its rudder, then the HUD
	public static void Frame(float dt)
	{
		MonoBehaviour.Message(() => Player.m_localPlayer.m_ship.CustomFixedUpdate(dt));
		MonoBehaviour.Message(() => Hud.UpdateShipHud(Player.m_localPlayer, dt));
	}
}
