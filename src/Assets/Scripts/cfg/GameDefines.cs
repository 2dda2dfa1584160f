// The game's publishing settings: id, site addresses (this machine) and platform switches.
public static class GameDefines
{
	public const int GAME_ID = 1;
	public static string URL_SITE = cfg.MyConfig.URL_SERVER + "site/";
	public static int IsForeign = 0;
	public static bool ISSaveOut = false;
	public static bool B_NeedCallSDKQuit = false;
	public static string[] siteArr;
	public static string ButtonsURL_SeltSite = URL_SITE;
}
