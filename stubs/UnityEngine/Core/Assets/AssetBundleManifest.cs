// Stand-in for UnityEngine.AssetBundleManifest: the asset that lists a build's bundles.
namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
    }
}
