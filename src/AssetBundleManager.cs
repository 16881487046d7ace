/*
 * Keeps one cache of loaded AssetBundles for the whole process, keyed by file path. Callers look a
 * bundle up before loading it and register it after loading. Unload both releases the bundle and
 * removes its key.
 */
using UnityEngine;

using System.Collections.Generic;

public static class AssetBundleManager {
    
    static Dictionary<string,AssetBundle> dictAssetBundles = new Dictionary<string,AssetBundle>();

    public static bool getAssetBundle(string filepath, out AssetBundle assetBundle)
    {
        return dictAssetBundles.TryGetValue(filepath,out assetBundle);
    }

    public static void addAssetBundle(string filepath,AssetBundle assetBundle)
    {
        // Assigning through the indexer replaces any bundle already stored under the same path and
        // does not unload it.
        dictAssetBundles[filepath] = assetBundle;
    }

    public static void Unload(string filepath,bool allObjects)
    {
        AssetBundle assetBundle;
        if (dictAssetBundles.TryGetValue(filepath,out assetBundle))
        {
            assetBundle.Unload(allObjects);
            assetBundle = null;
            dictAssetBundles.Remove(filepath);
        }
    }
}
