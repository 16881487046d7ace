// Stand-in for the NGUI UI library: NGUITools helpers and the Localization table.
using UnityEngine;

/// <summary>
/// NGUI's helper functions.
/// </summary>
public static class NGUITools
{
    static AudioSource source;

    /// <summary>
    /// Plays the clip once at the given volume; null when there is no clip or no volume.
    /// </summary>
    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        if (clip == null || volume <= 0.01f) return null;
        if (source == null) source = new GameObject("NGUITools sound").AddComponent<AudioSource>();
        source.PlayOneShot(clip, volume);
        return source;
    }

    /// <summary>
    /// Instantiates prefab under parent at the parent's origin, scale one.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}

/// <summary>
/// The text table "Localization" in Resources.
/// </summary>
public static class Localization
{
    /// <summary>
    /// Loads the table again; false when there is none.
    /// </summary>
    public static bool Reload()
    {
        return Resources.Load("Localization") != null;
    }
}
