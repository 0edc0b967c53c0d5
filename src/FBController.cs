/*
 * Singleton kept across scene loads whose login members do nothing and whose CheckFbLogin always
 * reports false; it also has helpers that build and parse profile picture URLs.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class FBController: Singleton<FBController>
{
    public static bool CheckFbLogin
    {
        get
        {
            return false;
        }
    }
    void Awake()
    {
        DontDestroyOnLoad(this);
        // Registers this object as the singleton instance.
        Singleton<FBController>.Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    public static FBController backLink;

    public static void fbLogin()
    {
        if (backLink == null)
            return;
    }


    public void FBlogin()
    {
    }

    private const string installed = "installed";

    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : string.Empty;
        query += height != null ? "&height=" + height.ToString() : string.Empty;
        query += type != null ? "&type=" + type : string.Empty;
        // Because redirect=false is always appended, the query is never empty and the "?g" prefix
        // is always added; for example, id "42" with width 50 gives
        // "/42/picture?g&width=50&redirect=false".
        query += "&redirect=false";

        if (query != string.Empty)
        {
            url += ("?g" + query);
        }

        return url;
    }
    public static string DeserializePictureURLObject(object pictureObj)
    {
        // Expects a dictionary whose "data" entry is itself a dictionary; other shapes throw on
        // the casts, while a missing "url" returns null.
        var picture = (Dictionary<string, object>)(((Dictionary<string, object>)pictureObj)["data"]);
        object pictureUrl = null;
        if (picture.TryGetValue("url", out pictureUrl))
            return (string)pictureUrl;
        return null;
    }
}
