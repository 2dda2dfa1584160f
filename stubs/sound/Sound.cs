// Stand-in for the bririlin.unity.ui framework's sound player and sounds: silent; not the original.
// A silent sound ends as soon as it starts unless it loops.
namespace bririlin.unity.ui
{
	public class SoundBase
	{
		public const int STATE_NONE = 0, STATE_PLAYING = 2, STATE_END = 3;

		int state_ = STATE_NONE, loop_, type_;

		public int GetState()
		{
			return state_;
		}

		public void SetLoop(int loop)
		{
			loop_ = loop;
		}

		public void SetSoundType(int type)
		{
			type_ = type;
		}

		public void Play()
		{
			state_ = loop_ != 0 ? STATE_PLAYING : STATE_END;
		}

		public void Stop()
		{
			state_ = STATE_END;
		}
	}

	public class SoundPlayer
	{
		static SoundPlayer instance_;
		int[] volumes_ = new int[4];

		public static SoundPlayer GetInstance()
		{
			return instance_ ?? (instance_ = new SoundPlayer());
		}

		public void SetVolume(int channel, int volume)
		{
			volumes_[channel] = volume;
		}
	}
}
