/*
 * Runs the game screen's command queue and per-frame update. The AddCommand methods queue small
 * int arrays whose first element is the command code: 0 event, 1 wait, 2 scene flag, 3 special.
 * Script drains that queue, applying scene flags inline and stopping after one wait or event.
 * Update handles debug keys, an exit dialog, the menu and save buttons, then runs _update one or
 * more times by a speed multiplier and autosaves if flagged. SetCursor keeps the saved cursor
 * inside the map view and centres the camera on it.
 */
using bririlin.unity.ui;
using UnityEngine;

using bririlin.unity.form;
using System.Linq;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		public void ResetOffscreen()
		{
			this.resetOffscreen_ = true;
		}

		/// <summary>
		/// Returns the head command without removing it, or null when the queue is empty.
		/// </summary>
		public int[] GetFirstScript()
		{
			if (this.script_.Size() == 0)
			{
				return null;
			}
			return (int[])this.script_.FirstElement();
		}

		public void ClearScript()
		{
			this.script_.RemoveAllElements();
		}

		public void AddCommandWait(int wait)
		{
			this.script_.AddElement(new int[]
			{
				1,
				wait
			});
		}

		public void AddCommandEvent(int evtId)
		{
			this.script_.AddElement(new int[]
			{
				0,
				evtId
			});
		}

		public void AddCommandScene(int on)
		{
			this.script_.AddElement(new int[]
			{
				2,
				on
			});
		}

		/// <summary>
		/// A null argument is treated as empty, so the queued command is just the code 3 with the
		/// arguments copied after it.
		/// </summary>
		public void AddCommandSpecial(int[] arg)
		{
			if (arg == null)
			{
				arg = new int[0];
			}
			int[] array = new int[arg.Length + 1];
			array[0] = 3;
			if (arg.Length > 0)
			{
				java.lang.JSystem.Arraycopy(arg, 0, array, 1, arg.Length);
			}
			this.script_.AddElement(array);
		}

		public void Script()
		{
			// Scene commands are consumed and processing continues; a wait or event is consumed
			// and ends this call. Any other code, including 3, ends the call and stays at the head
			// of the queue.
			while (this.script_.Size() > 0)
			{
				int[] firstScript = this.GetFirstScript();
				int num = firstScript[0];
				if (num == 1)
				{
					this.Push(SubForm.MakeWait(firstScript[1]));
					this.script_.RemoveElementAt(0);
					break;
				}
				if (num == 0)
				{
					this.apdat_.ExecEvent(firstScript[1], this.apdat_.save_.strs[0], null);
					this.script_.RemoveElementAt(0);
					break;
				}
				if (num == 2)
				{
					this.sceneMode_ = (firstScript[1] == 1);
					this.script_.RemoveElementAt(0);
					continue;
				}
				break;
			}
		}

		public override bool Update()
		{
			base.Update();
			if (bririlin.common.cfg.Config.DEBUG_CMD_DEV && !bririlin.common.cfg.Config.PTW && this.canvas_.CheckKeyPulse(1))
			{
				return this.formMan_.Push(new DebugForm());
			}
			// Dialog 100 closes every form and opens a store page for the package name with its
			// last character dropped.
			if (this.dialog_ != null && this.dialog_.dialogId_ == 100)
			{
				this.formMan_.RemoveAllForms();
				string text = bririlin.unity.ui.IApplication.GetCurrentApp().GetPackageName();
				text = java.lang.StringEx.SubstringJ(text, 0, java.lang.StringEx.Length(text) - 1);
				bririlin.unity.ui.Canvas.OpenBrowser("market://details?id=" + text);
				return true;
			}
			if (this.dialog_ != null && this.dialog_.dialogId_ == 100)
			{
				bririlin.unity.ui.Canvas.OpenBrowser(GameDefines.URL_SITE);
				return this.formMan_.RemoveAllForms();
			}
			// num is how many _update steps run this frame. It is 2 when save slot 11 is 1, forced
			// back to 1 whenever state_ is nonzero, raised by the debug keys, and reset to 1 by a
			// touch skip.
			int num = 1;
			if (this.apdat_.save_.ints[11] == 1)
			{
				num = 2;
			}
			if (this.state_ != 0)
			{
				num = 1;
			}
			if (bririlin.common.cfg.Config.DEBUG_FAST && this.canvas_.CheckKeyState(16))
			{
				num = 20;
				if (this.canvas_.CheckKeyState(32))
				{
					num *= 20;
				}
			}
			if (bririlin.common.cfg.Config.DEBUG_FAST && this.canvas_.CheckKeyState(32))
			{
				num = 4;
				if (this.canvas_.CheckKeyState(32))
				{
					num *= 2;
				}
			}
			// The touch-skip flag is read and cleared here so it applies to this frame only, and
			// it is passed to each _update call.
			bool flag = this.touchSkip_;
			this.touchSkip_ = false;
			if (flag)
			{
				num = 1;
			}
			if (bririlin.common.cfg.Config.DEBUG_CMD_DEV && !bririlin.common.cfg.Config.PTW && this.canvas_.CheckKeyPulse(8))
			{
				for (int i = 0; i < this.apdat_.map_.blocks_.Size(); i++)
				{
					game.Block block = (game.Block)this.apdat_.map_.blocks_.ElementAt(i);
					block.AddWater(10);
				}
			}
			if (bririlin.common.cfg.Config.DEBUG_CMD_DEV && !bririlin.common.cfg.Config.PTW && this.canvas_.CheckKeyPulse(4))
			{
				for (int j = 0; j < this.apdat_.map_.blocks_.Size(); j++)
				{
					game.Block block2 = (game.Block)this.apdat_.map_.blocks_.ElementAt(j);
					block2.SubWater(10);
				}
			}
			if (bririlin.common.cfg.Config.DEBUG_CMD_DEV && !bririlin.common.cfg.Config.PTW && this.canvas_.CheckKeyPulse(2))
			{
				this.apdat_.map_.NaturalDisasters();
			}
			if (this.apdat_.IsPushSoftLabel(8))
			{
				this.buildRotate_ = 0;
				return this.Push(this.menu_);
			}
			if (this.apdat_.IsPushSoftLabel(7))
			{
				return this.Push(new SubForm(SubForm.TYPE_SAVE));
			}
			for (int k = 0; k < num; k++)
			{
				// The first step always runs; later steps run only while this form is still
				// active, so a form pushed during a step halts the rest.
				if (k == 0 || base.Active())
				{
					this._update(k, flag);
				}
			}
			if (this.autoSave_)
			{
				this.apdat_.SaveGame(true);
				this.autoSave_ = false;
			}
			return true;
		}

		public void SetCursor(int x, int y)
		{
			game.Map map = this.apdat_.map_;
			int num = map.viewX_ + map.viewW_;
			int num2 = map.viewY_ + map.viewH_;
			// The cursor stays 6 cells inside the view's right and bottom edges. For example, with
			// viewX_ 0, viewW_ 40 and x 50, it becomes 34.
			this.apdat_.save_.ints[4] = main.AppData.Clamp(x, map.viewX_, num - 6);
			this.apdat_.save_.ints[5] = main.AppData.Clamp(y, map.viewY_, num2 - 6);
			this.camX_ = main.AppData.Clamp(this.apdat_.save_.ints[4] - GameForm.VIEW_W / 2, map.viewX_, num - GameForm.VIEW_W);
			this.camY_ = main.AppData.Clamp(this.apdat_.save_.ints[5] - GameForm.VIEW_H / 2, map.viewY_, num2 - GameForm.VIEW_H);
			// This second camX_ overwrites the one above and uses the real game width. With the
			// cursor at 34 and a width of 20, it gives Clamp(24, 0, 20) = 20.
			this.camX_ = main.AppData.Clamp(this.apdat_.save_.ints[4] - base.GetGameWidth() / 2, map.viewX_, num - base.GetGameWidth());
			this.camY_ = main.AppData.ClampMin(this.apdat_.save_.ints[5] - base.GetGameHeight() / 2, map.viewY_);
			// The maximum is applied after the minimum, so when the view is shorter than the
			// screen, camY_ ends at the upper bound even if that is below viewY_.
			this.camY_ = main.AppData.ClampMax(this.camY_, num2 - base.GetGameHeight());
		}
	}
}
