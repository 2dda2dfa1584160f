// Stand-in for the bririlin.unity.util framework's StringUtil and Language (string helpers, translation and soft-label tables); not the original.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using bririlin.unity.io;

namespace bririlin.unity.util
{
	public static class StringUtil
	{
		public static string[] Split(string s, string sep)
		{
			return s.Split(sep);
		}

		public static string[] Split(string s, string sep, bool trim, bool removeEmpty, bool ignoreCase)
		{
			string[] parts = Regex.Split(s, Regex.Escape(sep), ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
			List<string> list = new List<string>();
			foreach(string p in parts)
			{
				string t = trim ? p.Trim() : p;
				if(!removeEmpty || t.Length > 0) list.Add(t);
			}
			return list.ToArray();
		}

		public static string Replace(string s, string from, string to)
		{
			return s.Replace(from, to);
		}

		// Fills the marks <0>, <1>, ... with the tab-separated args.
		public static string Replace(string s, string args)
		{
			if(args == null) return s;
			string[] a = args.Split('\t');
			for(int i = 0; i < a.Length; i++) s = s.Replace("<" + i + ">", a[i]);
			return s;
		}

		public static string[] LoadStringArray(JarInflater jar, string name)
		{
			byte[] data = jar.GetData(name);
			if(data == null) return null;
			List<string> lines = new List<string>(Encoding.UTF8.GetString(data).Replace("\r", "").Split('\n'));
			if(lines.Count > 0 && lines[lines.Count - 1].Length == 0) lines.RemoveAt(lines.Count - 1);
			return lines.ToArray();
		}
	}

	// Tables: a row per text (column 0 the Japanese source) or per soft label (row index = label id);
	// the columns follow LANGUAGES.
	public static class Language
	{
		public static readonly string[] LANGUAGES = { "ja", "en-US", "zh-CN", "zh", "ko" };

		private static string code_ = Environment.GetEnvironmentVariable("PROGRAM_LANG") ?? "ja";
		private static Dictionary<string, string[]> texts_ = new Dictionary<string, string[]>();
		private static string[][] softLabels_ = new string[0][];

		public static string Get()
		{
			return code_;
		}

		public static string GetLanguageCode()
		{
			return code_;
		}

		public static bool Japanese()
		{
			return code_ == "ja";
		}

		public static void SetTextTable(string[][] table)
		{
			texts_ = new Dictionary<string, string[]>();
			foreach(string[] row in table)
			{
				if(row.Length > 0) texts_[row[0]] = row;
			}
		}

		public static void SetSoftLabelTable(string[][] table)
		{
			softLabels_ = table;
		}

		private static string Column(string[] row)
		{
			int col = Array.IndexOf(LANGUAGES, code_);
			return row != null && col >= 0 && col < row.Length && row[col].Length > 0 ? row[col] : null;
		}

		// With keepSource the Japanese text stands when no translation is in the table.
		public static string TranslateText(string text, bool keepSource = true)
		{
			texts_.TryGetValue(text, out string[] row);
			return Column(row) ?? (keepSource ? text : "");
		}

		// A text written in the code with its English: the table's translation first, then the English.
		public static string LT(string ja, string en)
		{
			if(Japanese()) return ja;
			texts_.TryGetValue(ja, out string[] row);
			return Column(row) ?? (en.Length > 0 ? en : ja);
		}
	}
}
