/*
 * Closes, resumes and updates a sub form. Finish frees resources and runs any pending delayed
 * script. Update waits out a frame delay, drops input when several arrow keys are held, opens a
 * notes sub form on request, and otherwise runs Update1 once, or several times in debug fast mode.
 */
using bririlin.common;
using bririlin.common.cfg;
using bririlin.unity.ui;

namespace form
{
    // サブフォーム。

    public partial class SubForm : MyFormBase
    {
        // 終了。
        public override bool Finish()
        {
            base.Finish();

            // リソースを開放。
            if (resEvents_ != null)
            {
                // Disposes the events in reverse order and clears every slot, including ones
                // already null.
                for (int i = resEvents_.Length - 1; i >= 0; i--)
                {
                    if (resEvents_[i] != null)
                        resEvents_[i].Dispose();
                    resEvents_[i] = null;
                }
                resEvents_ = null;
            }

            // 遅延イベント
            if (delayEvent_ != null)
            {
                // The event's ride character is copied into save slot 8 before the delayed script
                // runs.
                apdat_.save_.ints[8] = delayEvent_.rideChara_;
                apdat_.ExecuteScript(apdat_.GetDelayScript(delayEvent_.delayId_), true,
                                     delayEvent_.args_, delayEvent_.argi_, delayEvent_.line_);
            }
            return true;

        }

        // 復帰。
        public override bool Resume()
        {
            base.Resume();
            return true;
        }

        // 更新。
        public override bool Update()
        {
            base.Update();
            FormManager man = FormManager.GetInstance();
            untilActiveHide_ = false;

            // 表示を数フレームウエイトする。
            if (wait_>0)
            {
                formMan_.DrawAllForms();
                wait_--;
                // With wait_ at 1, this frame draws, drops wait_ to 0 and goes on to input
                // handling.
                if (wait_ > 0) return true;
            }

            int key = 0;
            if (canvas_.CheckKeyState(Canvas.KEY_UP)) key++;
            if (canvas_.CheckKeyState(Canvas.KEY_DOWN)) key++;
            if (canvas_.CheckKeyState(Canvas.KEY_LEFT)) key++;
            if (canvas_.CheckKeyState(Canvas.KEY_RIGHT)) key++;
            // More than one arrow key held at once empties the key buffer.
            if (key > 1) canvas_.ClearKeyBuffer();

            // 補足説明。
            if (GetNotes() != null && canvas_.CheckKeyPulse(2048))
            {
                object[] args = GetNotes();
                // args holds two strings for the notes form and the notes object.
                SubForm sform = MakeNotes((string)args[0], (string)args[1]);
                sform.notes_ = args[2];
                sform.arg1_ = type_;
                return Push(sform);
            }


            int skip = 1;
            if (Config.DEBUG_FAST && canvas_.CheckKeyState(16))
            {
                skip = 20;
                if (canvas_.CheckKeyState(32)) skip = skip*20;
            }
            // With key 32 held, skip always ends at 8, replacing the 20 or 400 set above.
            if (Config.DEBUG_FAST && canvas_.CheckKeyState(32))
            {
                skip = 4;
                if (canvas_.CheckKeyState(32)) skip = skip*2;
            }
            for (int fcount = 0; fcount < skip; fcount++)
            {
                // The first pass always runs; later passes run only while the form stays active.
                if (fcount == 0 || Active())
                {
                    Update1();
                }
            }

            return true;
        }
    }
}
