// SubForm: the menu frame of the menu forms (main, info, system, item, action menus).
using bririlin.unity.ui;

namespace form
{
	public partial class SubForm
	{
		// 上下で選択、決定で {ﾒﾆｭｰID, 位置} を返す。戻るで閉じる。
		private int[] FrameMenu()
		{
			int num = menus_ == null ? 0 : menus_.Length;
			if (num > 0 && canvas_.CheckKeyRepeat(Canvas.KEY_UP))
			{
				select_ = (select_ - 1 + num) % num;
			}
			else if (num > 0 && canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
			{
				select_ = (select_ + 1) % num;
			}
			else if (num > 0 && canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && menus_[select_][1] != 0)
			{
				return new int[] { menus_[select_][0], select_ };
			}
			else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
			{
				Pop();
			}
			return null;
		}
	}
}
