// Stand-in for SmartLocalization.Editor.LocalizedText: fills its Text with the text of a localization key.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    public class LocalizedText : MonoBehaviour
    {
        public string localizedKey;
        public Text textObject;

        private void Awake()
        {
            if (textObject == null)
            {
                textObject = GetComponent<Text>();
            }
        }

        private void Start()
        {
            if (!string.IsNullOrEmpty(localizedKey))
            {
                SetKey(localizedKey);
            }
        }

        /// <summary>Shows the key's text; checkRT then lays it out for a right-to-left language.</summary>
        public void SetKey(string key, bool checkRT = false)
        {
            localizedKey = key;
            if (textObject == null)
            {
                textObject = GetComponent<Text>();
            }
            textObject.text = LanguageManager.Instance.GetTextValue(key);
            if (checkRT)
            {
                CheckRT();
            }
        }

        /// <summary>For a right-to-left language the text is reversed for display; left-to-right text stays as it is.</summary>
        public void CheckRT()
        {
            if (LanguageManager.Instance.CurrentlyLoadedCulture.isRightToLeft)
            {
                textObject.text = new string(textObject.text.Reverse().ToArray());
            }
        }
    }
}
