using UnityEngine;

/// <summary>
/// Shows the comics of the comics bundle ("Comics_" + index) over the location; a comic shown is
/// remembered in PlayerPrefs ("comics_" + index counted from 1).
/// </summary>
public class ComicsController : MonoBehaviour
{
    public static ComicsController instance;

    private ComicsBehaviour current;

    public ComicsController()
    {
        instance = this;
    }

    public static bool IsComicsActive()
    {
        return instance != null && instance.current != null;
    }

    public void ShowComics(int index)
    {
        PlayerPrefs.SetInt("comics_" + (index + 1), 1);
        PlayerPrefs.Save();
        AssetLoadingManager.EnqueueOpertion<GameObject>(AssetLoadingManager.Assets.COMICS.GetString(), "Comics_" + index, OnComicsLoaded);
    }

    private void OnComicsLoaded(GameObject prefab)
    {
        GameObject comics = Instantiate(prefab, transform);
        current = comics.GetComponent<ComicsBehaviour>();
        comics.SetActive(true);
        SoundsController.instance.EnableComicsSnapshot(true);
    }
}
