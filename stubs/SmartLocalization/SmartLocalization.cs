// Replacement for the SmartLocalization library, written from the game's calls: one plain key=value file per
// language (Languages/<code>.txt, shipped next to the game's assembly). English is loaded first; changing to a
// language without a file keeps the current one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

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
        const string DefaultLanguage = "en";

        static LanguageManager instance;

        readonly string folder = Path.Combine(AppContext.BaseDirectory, "Languages");
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage(DefaultLanguage);
                }
                return instance;
            }
        }

        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            foreach (string code in new[] { culture.Name, culture.TwoLetterISOLanguageName })
            {
                string file = FindFile(code);
                if (file != null)
                {
                    return new SmartCultureInfo(Path.GetFileNameWithoutExtension(file));
                }
            }
            return null;
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo)
        {
            if (cultureInfo != null)
            {
                ChangeLanguage(cultureInfo.languageCode);
            }
        }

        public void ChangeLanguage(string languageCode)
        {
            string file = FindFile(languageCode);
            if (file == null)
            {
                return;
            }
            var loaded = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
                }
            }
            texts = loaded;
        }

        public string GetTextValue(string key)
        {
            string value;
            texts.TryGetValue(key, out value);
            return value;
        }

        string FindFile(string languageCode)
        {
            if (string.IsNullOrEmpty(languageCode) || !Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, "*.txt"))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(file), languageCode, StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }
    }
}
