// Stand-in for the bririlin.unity.ui framework's ResourceManager and Seb (sprite sheets); not the original.
// Art and sound records are absent: every index asked gives a blank image, a one-frame blank seb or a silent sound.
using System;
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class BlankList<T>
	{
		List<T> items_ = new List<T>();
		Func<T> make_;

		internal BlankList(Func<T> make)
		{
			make_ = make;
		}

		internal void Fill(int count)
		{
			while(items_.Count < count) items_.Add(make_());
		}

		public T this[int i]
		{
			get
			{
				Fill(i + 1);
				return items_[i];
			}
		}

		public int Length
		{
			get { return items_.Count; }
		}

		public static implicit operator T[](BlankList<T> list)
		{
			return list.items_.ToArray();
		}
	}

	public class ResourceManager
	{
		const int BLANKS = 64;

		public BlankList<Image> img;
		public BlankList<Seb> seb;
		public BlankList<SoundBase> sound;
		public string[][] list_ = new string[3][];
		object[] sources_;
		int nameBits_;

		public ResourceManager(params object[] sources)
		{
			sources_ = sources;
			Dispose();
		}

		public ResourceManager SetRecordNameBits(int bits)
		{
			nameBits_ = bits;
			return this;
		}

		public void Load(byte[] data, int kinds)
		{
			if((kinds & 1) != 0)
			{
				img.Fill(BLANKS);
				seb.Fill(BLANKS);
			}
			if((kinds & 2) != 0) sound.Fill(BLANKS);
			list_[0] = Names("image", img.Length);
			list_[1] = Names("seb", seb.Length);
			list_[2] = Names("sound", sound.Length);
		}

		static string[] Names(string kind, int count)
		{
			string[] names = new string[count];
			for(int i = 0; i < count; i++) names[i] = kind + i;
			return names;
		}

		public void Load(string file, int kinds)
		{
			Load((byte[])null, kinds);
		}

		public void DrawSeb(Graphics g, float x, float y, int no, int frame = 0)
		{
			seb[no].DrawFrame(g, x, y, img, frame, -1);
		}

		public void Dispose()
		{
			img = new BlankList<Image>(() => new Image());
			seb = new BlankList<Seb>(() => new Seb(this));
			sound = new BlankList<SoundBase>(() => new SoundBase());
		}
	}

	public class Seb
	{
		const short SIZE = 16;
		static int[] clip_;

		ResourceManager manager_;
		int frame_;
		// blank layers, as many as the game reads for places: the second from last (GetLayersNum()-2) for icons, up to
		// layer 9+n for the contest stand (ContestForm sprites[9 + i])
		int[][] sprites_ = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(new int[] { 0, 0, 0, 0, SIZE, SIZE, 0, 0 }, 12));

		internal Seb(ResourceManager manager)
		{
			manager_ = manager;
		}

		public static void SetClip(int x, int y, int w, int h)
		{
			clip_ = new int[] { x, y, w, h };
		}

		public static void ClearClip()
		{
			clip_ = null;
		}

		public ResourceManager GetManager()
		{
			return manager_;
		}

		// Blank art still animates: two frames (the game's code takes GetMaxFrame()-1 as a modulus, so real sebs have two or more).
		public int GetMaxFrame()
		{
			return 2;
		}

		public int GetLayersNum()
		{
			return sprites_.Length;
		}

		public int[][] GetSprites(int frame)
		{
			return sprites_;
		}

		public int[] GetSprite(int frame, int layer)
		{
			return sprites_[layer];
		}

		public short[] GetBoundingRect(int frame)
		{
			return new short[] { 0, 0, SIZE, SIZE };
		}

		public int[] GetBoundingRect()
		{
			return new int[] { 0, 0, SIZE, SIZE };
		}

		public void Frame()
		{
			frame_ = (frame_ + 1) % GetMaxFrame();
		}

		public void Draw(Graphics g, float x, float y, Image[] imgs, int flags = -1)
		{
			DrawFrame(g, x, y, imgs, frame_, flags);
		}

		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame = 0, int flags = -1)
		{
			foreach(int[] s in GetSprites(frame % GetMaxFrame()))
			{
				g.DrawImage(imgs.Length > s[1] ? imgs[s[1]] : null, (int)x + s[6], (int)y + s[7], s[2], s[3], s[4], s[5]);
			}
		}
	}
}
