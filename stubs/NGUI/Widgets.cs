// Stand-in for the NGUI UI library: widgets, panel, root, camera, grid, scroll view and spring panel.
using UnityEngine;

/// <summary>
/// Anything NGUI draws or clips; alpha scales its colour.
/// </summary>
public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

/// <summary>
/// A drawn element, ordered by depth.
/// </summary>
public class UIWidget : UIRect
{
    public int depth;
}

/// <summary>
/// A text element.
/// </summary>
public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
}

/// <summary>
/// A picture from the atlas, shown by sprite name.
/// </summary>
public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

/// <summary>
/// A clipping panel; clipOffset shifts what it shows.
/// </summary>
public class UIPanel : UIRect
{
    public Vector2 clipOffset;
}

/// <summary>
/// A button (the game wires its taps to methods by name).
/// </summary>
public class UIButton : MonoBehaviour
{
}

/// <summary>
/// The root of the UI, scaled to manualHeight pixels high.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

/// <summary>
/// The UI event camera; currentCamera is the camera that handles the events.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Update()
    {
        currentCamera = GetComponent<Camera>();
    }
}

/// <summary>
/// Lays its active children out in cells, row by row.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            i++;
        }
    }
}

/// <summary>
/// A scrolled area over the panel on the same object.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

/// <summary>
/// Springs a panel's position to target, moving its clip offset the other way.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.unscaledDeltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        Vector2 cr = panel.clipOffset;
        cr.x -= after.x - before.x;
        cr.y -= after.y - before.y;
        panel.clipOffset = cr;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
