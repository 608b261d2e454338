/// <summary>
/// Settings that outlive a scene load: the level the Loader goes on to, the version and the ride
/// chosen in the menu.
/// </summary>
public static class XPSettings
{
	public static string CurrentLevelToLoad;

	// The free version; the full one is bought, so nothing here sets it.
	public static bool isBoughtVersion = false;

	public static string currentBike;
}
