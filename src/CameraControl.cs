/*
 * Follows the player in LateUpdate, after the frame's movement, taking x from the player and
 * height from the last value given to OnGround.
 */
using UnityEngine;

/// <summary>
/// 关卡相机：跟随角色，高度跟随角色落地的高度
/// </summary>
public class CameraControl : MonoBehaviour
{
    public static CameraControl self;
    public bool IsTestGame;
    public Vector3 adjustments;
    public float CamDistance;
    public GameObject Star;
    float groundY;

    void Awake()
    {
        self = this;
    }

    public void OnGround(float y)
    {
        groundY = y;
    }

    void LateUpdate()
    {
        if (PlayerControl.self == null)
        {
            return;
        }
        Vector3 pos = PlayerControl.self.transform.position;
        // z is fixed at 0 before adjustments: a player at (12,3,5), ground 1 and adjustments
        // (0,2,-10) give (12,3,-10).
        transform.position = new Vector3(pos.x, groundY, 0) + adjustments;
    }
}
