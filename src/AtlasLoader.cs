/*
 * Supplies sprite atlases on demand from asset bundles that AssetBundleManager has already loaded.
 * While enabled it answers Unity's late-binding atlas requests by searching the loaded bundles in
 * order. The first atlas whose name matches the tag is passed to the callback, or null if none
 * does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using System;
using AssetBundles;

public class AtlasLoader : MonoBehaviour
{
    int needToLoadCounter = 0;
    // Перед загрузкой всех UI, регистрируем колбек запроса атласа 
	void Awake()
	{
		// Keeps the handler alive across scene loads, so atlas requests from later scenes are
		// still answered.
		DontDestroyOnLoad(this);
	}

    void OnEnable()
    {
        SpriteAtlasManager.atlasRequested += RequestAtlas;  
    }

    void OnDisable()
    {
        SpriteAtlasManager.atlasRequested -= RequestAtlas;  
    }

    void RequestAtlas(string tag, Action<SpriteAtlas> callback)
    {     
        StartCoroutine(LoadFromAssetBundle(tag, callback));
    }

	IEnumerator LoadFromAssetBundle(string tag, Action<SpriteAtlas> callback)
	{
		SpriteAtlas sa = null;
        var listBundles = AssetBundleManager.GetLoadedAssetsBundles();
        foreach (var bundle in listBundles)
        {
            string error;
            AssetBundle loaded = AssetBundleManager.GetLoadedAssetBundle(bundle, out error).m_AssetBundle;

            sa = loaded.LoadAsset<SpriteAtlas>(tag); // Загрузка AssetBundle
            Debug.Log("AtlasLoader: " + tag + " : "+ sa);
            if (sa != null)
            {
                break;
            }
        }
		
		// Nothing is yielded before this point, so the callback runs inside the StartCoroutine
		// call itself, within the same frame as the request.
		callback(sa);
		yield break;
	}
}
