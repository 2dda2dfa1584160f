// The game's own settings: server addresses (this machine) and debug switches.
namespace cfg
{
	public static class MyConfig
	{
		public static string URL_SERVER = "http://127.0.0.1:18080/";
		public static string URL_GETSELFSITE = URL_SERVER + "getselfsite?";
		public static string URL_CGI = URL_SERVER + "cgi/";
		public static bool drawBlocks_ = false;
	}
}
