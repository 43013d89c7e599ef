// Small working replacement for SmartLocalization's LanguageManager: the language files are
// Resources/Localization/CODE.txt beside the program, "key=value" lines.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public delegate void ChangeLanguageEventHandler (LanguageManager thisLanguageManager);

		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string> ();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager ()); } }

		public static bool HasInstance { get { return instance != null; } }

		static string FileOf (string code)
		{
			return Path.Combine (System.AppContext.BaseDirectory, "Resources", "Localization", code + ".txt");
		}

		/// <summary>The phone's language: its full culture name where there is a file of that name, else its two letters.</summary>
		public string GetSupportedSystemLanguageCode ()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			return IsCultureSupported (culture.Name) ? culture.Name : culture.TwoLetterISOLanguageName;
		}

		public bool IsCultureSupported (string code)
		{
			return code != "" && File.Exists (FileOf (code));
		}

		public void ChangeLanguage (string code)
		{
			texts = File.ReadAllLines (FileOf (code)).Where (l => l.Contains ("="))
				.ToDictionary (l => l.Substring (0, l.IndexOf ('=')), l => l.Substring (l.IndexOf ('=') + 1));
			if (OnChangeLanguage != null)
				OnChangeLanguage (this);
		}

		public string GetTextValue (string key)
		{
			string value;
			return texts.TryGetValue (key, out value) ? value : null;
		}
	}
}
