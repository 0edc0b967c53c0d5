// Stand-in for SmartLocalization.LanguageManager: English texts read from the game's embedded Localization.txt (key=value lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                }
                return instance;
            }
        }

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        LanguageManager()
        {
            // The culture is fixed at English and nothing here switches language, unlike
            // SmartLocalization, which can load other languages and change to them at run time.
            CurrentlyLoadedCulture = new SmartCultureInfo("English");
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                foreach (string resource in assembly.GetManifestResourceNames().Where(r => r.EndsWith("Localization.txt")))
                {
                    using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>The text for key in the loaded language; a key the file lacks comes back as itself.</summary>
        public string GetTextValue(string key)
        {
            string value;
            return key != null && texts.TryGetValue(key, out value) ? value : key;
        }
    }
}
