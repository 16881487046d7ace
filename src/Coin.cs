/*
 * Adds one coin to the run's record when the player's own object enters its trigger, and after
 * OnMagnet moves it toward the player each frame.
 */
using UnityEngine;
using ZPStudio;

/// <summary>
/// 金币：角色碰到时计入本局金币；被磁铁吸到（OnMagnet）后飞向角色
/// </summary>
public class Coin : MonoBehaviour
{
    public float flySpeed = 30f;
    private bool isFlying;

    void OnMagnet()
    {
        isFlying = true;
    }

    void Update()
    {
        if (isFlying && PlayerControl.self != null)
        {
            // MoveTowards never overshoots, so the coin stops on the player's position.
            transform.position = Vector3.MoveTowards(transform.position, PlayerControl.self.transform.position, flySpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (PlayerControl.self != null && other.gameObject == PlayerControl.self.gameObject)
        {
            // Colliders on child objects of the player do not match this check.
            TSingleton<TmpRecordMgr>.Instance.playerStat.Coin++;
            Destroy(gameObject);
        }
    }
}
