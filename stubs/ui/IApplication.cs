// Stand-in for the bririlin.unity.ui framework's IApplication (Unity's MonoBehaviour side); not the original.
// DoCreate/DoFrame/DoDestroy/IsTerminated are the hooks the Player and the tests drive it by; a frame that leaves no form ends it.
using System.Collections;
using System.Collections.Generic;
using bririlin.unity.graphics;
using surface;

namespace bririlin.unity.ui
{
	public abstract class IApplication
	{
		static IApplication current_;

		List<Stack<IEnumerator>> coroutines_ = new List<Stack<IEnumerator>>();
		bool terminated_;
		int orientation_ = -1;

		public static IApplication GetCurrentApp()
		{
			return current_;
		}

		protected void Init(IApplication app)
		{
			current_ = app;
		}

		protected virtual void OnCreate()
		{
			terminated_ = false;
			coroutines_.Clear();
		}

		protected abstract void OnUpdate();
		protected abstract void OnDraw();
		protected abstract void OnResume();
		protected abstract void OnSuspend();
		protected abstract void OnDestroy();

		public virtual FormManagerBase GetFormManager()
		{
			return FormManager.GetInstance();
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Stack<IEnumerator> co = new Stack<IEnumerator>();
			co.Push(routine);
			if(Step(co)) coroutines_.Add(co);
		}

		static bool Step(Stack<IEnumerator> co)
		{
			while(co.Count > 0)
			{
				IEnumerator e = co.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch(System.Exception ex)
				{
					UnityEngine.Debug.LogWarning(ex);
					return false;
				}
				if(!more)
				{
					co.Pop();
				}
				else if(e.Current is IEnumerator inner)
				{
					co.Push(inner);
				}
				else
				{
					return true;
				}
			}
			return false;
		}

		public void SetViewport(int width, int height)
		{
			GameView.GetInstance().SetSize(width, height);
		}

		public void SetOrientation(int orientation)
		{
			orientation_ = orientation;
		}

		public int GetOrientation()
		{
			GameView v = GameView.GetInstance();
			return orientation_ >= 0 ? orientation_ : v.GetGameWidth() > v.GetGameHeight() ? 1 : 0;
		}

		public void ResetOrientation()
		{
			orientation_ = -1;
		}

		public void Terminate()
		{
			terminated_ = true;
		}

		public string GetPackageName()
		{
			return UnityEngine.Application.identifier;
		}

		public void DoCreate()
		{
			OnCreate();
		}

		public void DoFrame()
		{
			Canvas.GetInstance().DecideKeyState();
			coroutines_.RemoveAll(co => !Step(co));
			OnUpdate();
			if(GetFormManager().GetFormsNum() == 0) Terminate();
			Graphics.BeginFrame();
			GameView.GetInstance().ClearTouchComponent();
			Offscreen.RenderAll();
			OnDraw();
			Graphics.EndFrame();
		}

		public void DoDestroy()
		{
			OnSuspend();
			OnDestroy();
			terminated_ = true;
		}

		public bool IsTerminated()
		{
			return terminated_;
		}
	}
}
