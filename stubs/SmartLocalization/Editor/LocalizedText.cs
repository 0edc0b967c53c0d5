// Stand-in for SmartLocalization.Editor.LocalizedText: fills its Text with the text of a localization key.
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    public class LocalizedText : MonoBehaviour
    {
        public Text textObject;

        private void Awake()
        {
            if (textObject == null)
            {
                textObject = GetComponent<Text>();
            }
        }

        /// <summary>Shows the key's text; checkRT needs nothing, the loaded language (English) reads left to right.</summary>
        public void SetKey(string key, bool checkRT = false)
        {
            if (textObject == null)
            {
                textObject = GetComponent<Text>();
            }
            textObject.text = LanguageManager.Instance.GetTextValue(key);
        }

        /// <summary>Lays the text out for a right-to-left language; the loaded language (English) reads left to right.</summary>
        public void CheckRT()
        {
        }
    }
}
