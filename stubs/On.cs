// Stand-in for MonoMod's On hooks generated from the game's assembly: each event wraps a game
// method, and each hook gets an orig that runs the rest.
namespace On;

public static class Ship
{
	public delegate void orig_UpdateRudder(global::Ship self, float dt, bool haveControllingPlayer);

	public delegate void hook_UpdateRudder(orig_UpdateRudder orig, global::Ship self, float dt, bool haveControllingPlayer);

	public static event hook_UpdateRudder UpdateRudder
	{
		add => global::Ship.UpdateRudderHooks.Add(value, orig => (self, dt, player) => value(orig, self, dt, player));
		remove => global::Ship.UpdateRudderHooks.Remove(value);
	}
}

public static class Hud
{
	public delegate void orig_Awake(global::Hud self);

	public delegate void hook_Awake(orig_Awake orig, global::Hud self);

	public delegate void orig_UpdateShipHud(global::Hud self, global::Player player, float dt);

	public delegate void hook_UpdateShipHud(orig_UpdateShipHud orig, global::Hud self, global::Player player, float dt);

	public static event hook_Awake Awake
	{
		add => global::Hud.AwakeHooks.Add(value, orig => self => value(orig, self));
		remove => global::Hud.AwakeHooks.Remove(value);
	}

	public static event hook_UpdateShipHud UpdateShipHud
	{
		add => global::Hud.UpdateShipHudHooks.Add(value, orig => (self, player, dt) => value(orig, self, player, dt));
		remove => global::Hud.UpdateShipHudHooks.Remove(value);
	}
}
