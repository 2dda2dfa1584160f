// Stand-in for the bririlin.unity.ui framework's Dialog (a native message box): it prints what it shows; not the original.
using System;

namespace bririlin.unity.ui
{
	public class Dialog
	{
		int type_;
		string title_, text_ = "";

		public Dialog(int type, string title)
		{
			type_ = type;
			title_ = title;
		}

		public void SetText(string text)
		{
			text_ = text;
		}

		public void Show()
		{
			Console.WriteLine("[dialog " + type_ + "] " + title_ + ": " + TextLayout.Strip(text_).Replace("\n", " "));
		}
	}
}
