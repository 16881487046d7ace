/*
 * Puts the tip in its label, then destroys the object showTime seconds later.
 */
using UnityEngine;

/// <summary>
/// 提示条：显示一句提示，过一会儿自动消失
/// </summary>
public class AlertItem : MonoBehaviour
{
    public UILabel label;
    public float showTime = 1.5f;

    public void showTip(string tip)
    {
        label.text = tip;
        Destroy(gameObject, showTime);
    }
}
