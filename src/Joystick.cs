/*
 * Turns horizontal drag into a speed of -1, 0 or 1 on PlayerControl.self. Drag deltas accumulate
 * into offset, clamped to plus or minus radius, and offset resets on every press and release.
 */
using UnityEngine;

/// <summary>
/// 触摸摇杆（InitPlayer.touch）：按住后左右拖动，角色向拖动的方向移动，松开即停
/// </summary>
public class Joystick : MonoBehaviour
{
    public float radius = 60;
    float offset;
    bool isPressed;

    void OnPress(bool pressed)
    {
        isPressed = pressed;
        offset = 0;
        if (!pressed && PlayerControl.self != null)
        {
            PlayerControl.self.speed = 0;
        }
    }

    void OnDrag(Vector2 delta)
    {
        offset = Mathf.Clamp(offset + delta.x, -radius, radius);
    }

    void Update()
    {
        if (isPressed && PlayerControl.self != null)
        {
            // The dead zone is a third of the radius. With radius 60, an offset below 20 either
            // way gives speed 0.
            PlayerControl.self.speed = Mathf.Abs(offset) < radius / 3 ? 0 : Mathf.Sign(offset);
        }
    }
}
