/*
 * Loads a logo sprite from a Resources folder on wake, and on Start shows a fixed caption under it
 * only when the loaded culture is Japanese.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

[RequireComponent(typeof(SpriteRenderer))]
public class GameLogo : MonoBehaviour
{
    public Text nameUnderLogo;
    private void Awake()
    {
        string gameLogo = "default";
        gameLogo = "china";

        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Logo/" + gameLogo + "/logo");
    }

	void Start()
	{
		string name=LanguageManager.Instance.CurrentlyLoadedCulture.englishName;
		if (name=="Japanese")
		{
			nameUnderLogo.text="ココ掘れワンワン";
		}else{
			nameUnderLogo.text=string.Empty;
		}
	}
}
