// Stand-in for the bririlin.unity.form framework's FormBase (what the form manager runs); not the original.
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormBase
	{
		int id_;
		internal bool started_, resume_;

		public FormBase(int id)
		{
			id_ = id;
		}

		public int GetId()
		{
			return id_;
		}

		public virtual bool Init()
		{
			return started_;
		}

		public virtual bool Update()
		{
			return started_;
		}

		public virtual void Draw(Graphics g)
		{
			g.SetOrigin(0, 0);
		}

		public virtual bool Resume()
		{
			return started_;
		}

		public virtual bool Finish()
		{
			return true;
		}

		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}

		public virtual int GetTouchValue(int type, int index)
		{
			return 0;
		}

		public virtual void SetTouchValue(int type, int value)
		{
		}
	}
}
