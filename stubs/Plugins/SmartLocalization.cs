// Stand-in for the SmartLocalization plug-in: languages and texts come from the game's Language.<code>.txt files (key=value lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;

		public SmartCultureInfo(string languageCode)
		{
			this.languageCode = languageCode;
		}
	}

	public class LanguageManager
	{
		/// <summary>The folder read for languages: the shipped Resources/Localization.</summary>
		static string LanguageFolder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Localization"); }
		}

		static LanguageManager instance;

		/// <summary>Called by Host.Reset.</summary>
		static void HostReset()
		{
			instance = null;
		}

		Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>Made on first use with English loaded, or else the first language found.</summary>
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					List<SmartCultureInfo> languages = instance.GetSupportedLanguages();
					if (languages.Count > 0)
						instance.ChangeLanguage(languages.Exists(l => l.languageCode == "en") ? "en" : languages[0].languageCode);
				}
				return instance;
			}
		}

		/// <summary>One entry per Language.&lt;code&gt;.txt file, ordered by code; none when the folder is missing.</summary>
		public List<SmartCultureInfo> GetSupportedLanguages()
		{
			List<SmartCultureInfo> languages = new List<SmartCultureInfo>();
			if (!Directory.Exists(LanguageFolder))
				return languages;
			List<string> files = new List<string>(Directory.GetFiles(LanguageFolder, "Language.*.txt"));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				string code = Path.GetFileNameWithoutExtension(file).Substring("Language.".Length);
				languages.Add(new SmartCultureInfo(code));
			}
			return languages;
		}

		/// <summary>An unsupported code changes nothing.</summary>
		public void ChangeLanguage(string languageCode)
		{
			string file = Path.Combine(LanguageFolder, "Language." + languageCode + ".txt");
			if (!File.Exists(file))
				return;
			texts.Clear();
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					texts[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}

		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}
	}
}
