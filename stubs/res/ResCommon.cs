// Stand-in for the art pipeline's generated index table of the common resources (res.doa); no art ships, so any index draws blank.
namespace res.doa
{
	public static class ResCommon
	{
		public const int SEB_BODY_002 = 2;
		public const int SEB_BODY_002_2 = 3;
	}
}
