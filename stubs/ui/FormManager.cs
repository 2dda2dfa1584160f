// Stand-in for the bririlin.unity.ui framework's FormManager (the form stack); not the original.
// Init runs when a form first becomes current (at the next Execute), Resume when it is uncovered, Finish when it leaves.
using System.Collections.Generic;
using bririlin.unity.form;

namespace bririlin.unity.ui
{
	public class FormManagerBase
	{
		protected List<FormBase> forms_ = new List<FormBase>();
		FormBase updating_;

		public bool ChangeCurrentForm(FormBase form, bool resume = false)
		{
			// a form already running under the others (GameForm under the menus) stays running: uncovered, not started again
			bool running = forms_.Contains(form) && form.started_;
			if(running) forms_.Remove(form);
			RemoveAllForms();
			Push(form);
			form.started_ = resume || running;
			form.resume_ = resume || running;
			return true;
		}

		// Forms pushed while a form runs go right above it, so they show in the order it pushed them, its last one last.
		public bool Push(FormBase form)
		{
			int i = forms_.IndexOf(updating_);
			forms_.Insert(i < 0 ? forms_.Count : i + 1, form);
			form.started_ = false;
			return true;
		}

		public bool Pop()
		{
			if(forms_.Count == 0) return false;
			FormBase top = GetTopForm();
			forms_.RemoveAt(forms_.Count - 1);
			Leave(top);
			if(forms_.Count > 0) GetTopForm().resume_ = true;
			return true;
		}

		// A form's own Pop closes that form, also when it has just pushed another one above it.
		public bool Pop(FormBase form)
		{
			int i = forms_.LastIndexOf(form);
			if(i < 0) return false;
			if(i == forms_.Count - 1) return Pop();
			forms_.RemoveAt(i);
			Leave(form);
			return true;
		}

		public bool RemoveAllForms()
		{
			while(forms_.Count > 0)
			{
				FormBase top = GetTopForm();
				forms_.RemoveAt(forms_.Count - 1);
				Leave(top);
			}
			return true;
		}

		void Leave(FormBase form)
		{
			if(form.started_ && !forms_.Contains(form)) form.Finish();
			form.started_ = false;
		}

		public FormBase GetForm(int i)
		{
			return forms_[i];
		}

		public int GetFormsNum()
		{
			return forms_.Count;
		}

		public FormBase GetTopForm()
		{
			return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
		}

		public void Execute()
		{
			FormBase top = GetTopForm();
			if(top == null) return;
			updating_ = top;
			if(!top.started_)
			{
				top.started_ = true;
				top.resume_ = false;
				top.Init();
			}
			else if(top.resume_)
			{
				top.resume_ = false;
				top.Resume();
			}
			if(top == GetTopForm()) top.Update();
			updating_ = null;
		}

		public void DrawAllForms()
		{
			foreach(FormBase f in forms_.ToArray())
			{
				if(f.started_) f.Draw(Graphics.screen_);
			}
		}

		public void OnDraw()
		{
			DrawAllForms();
		}
	}

	public class FormManager : FormManagerBase
	{
		static FormManager instance_;
		int targetFps_ = 20;

		public static FormManager GetInstance()
		{
			return instance_ ?? (instance_ = new FormManager());
		}

		public void SetTargetFps(int fps)
		{
			targetFps_ = fps;
		}

		public int GetTargetFps()
		{
			return targetFps_;
		}
	}
}
