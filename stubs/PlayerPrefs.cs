// Stand-in for the PreviewLabs.PlayerPrefs plug-in: a key/value store kept in one file in
// Application.persistentDataPath, read on first use and written by Flush.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> store;
		static string loaded_from;

		static string file_path { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> data
		{
			get
			{
				if (store == null || loaded_from != file_path)
				{
					store = new Dictionary<string, string>();
					loaded_from = file_path;
					if (File.Exists(file_path))
						foreach (string line in File.ReadAllLines(file_path, Encoding.UTF8))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) store[unescape(line.Substring(0, tab))] = unescape(line.Substring(tab + 1));
						}
				}
				return store;
			}
		}

		static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in data) lines.Add(escape(kv.Key) + "\t" + escape(kv.Value));
			File.WriteAllLines(file_path, lines, Encoding.UTF8);
		}

		// Forgets what was read, so the next use reads the file again (a restart of the game).
		public static void Reload() { store = null; }

		public static bool HasKey(string key) { return data.ContainsKey(key); }

		public static void SetInt(string key, int value) { data[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key, int fallback = 0)
		{
			return data.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : fallback;
		}

		public static void SetString(string key, string value) { data[key] = value ?? ""; }
		public static string GetString(string key, string fallback = "") { return data.TryGetValue(key, out string v) ? v : fallback; }

		public static void SetBool(string key, bool value) { data[key] = value ? "True" : "False"; }
		public static bool GetBool(string key, bool fallback = false) { return data.TryGetValue(key, out string v) ? v == "True" : fallback; }

		public static void SetStringArray(string key, string[] value, string separator) { data[key] = string.Join(separator, value); }
		public static string[] GetStringArray(string key, string separator)
		{
			if (!data.TryGetValue(key, out string v)) return new string[0];
			return v.Split(new string[] { separator }, StringSplitOptions.None);
		}
	}
}
