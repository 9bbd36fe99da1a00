// Stand-in for MonoMod's IL hooks generated from the game's assembly: each manipulator rewrites
// the game method's body from the moment it is added.
using MonoMod.Cil;

namespace IL;

public static class Ship
{
	public static event ILContext.Manipulator GetSailForce
	{
		add => global::Ship.GetSailForceHooks.AddManipulator(value);
		remove => global::Ship.GetSailForceHooks.RemoveManipulator(value);
	}
}

public static class Hud
{
	public static event ILContext.Manipulator UpdateShipHud
	{
		add => global::Hud.UpdateShipHudHooks.AddManipulator(value);
		remove => global::Hud.UpdateShipHudHooks.RemoveManipulator(value);
	}
}
