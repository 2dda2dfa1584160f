// Build settings of the framework's config (release values; static so a test can turn a debug flag on).
namespace bririlin.common.cfg
{
	public static class Config
	{
		public static bool DEBUG = false;
		public static bool DEBUG_CMD = false;
		public static bool DEBUG_CMD_DEV = false;
		public static bool DEBUG_FAST = false;
		public static bool DEBUG_SLOW = false;
		public static bool PRINT = false;
		public static bool PTW = false;
		public static bool FPS_UNLIMITED = false;
		public static bool SHOW_DEBUG = false;
		public static bool SHOW_MEM = false;
		public static bool TRIAL_VERSION = true;
		public static bool REGIST_ENABLE = true;
		public static string BASE64_PUBLIC_KEY = "";
	}
}
