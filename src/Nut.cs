/*
 * Represents a thrown projectile. Start schedules its timed self-destruct, and only colliders on
 * the monster trigger layer make it react.
 */
using UnityEngine;

/// <summary>
/// 丢出的坚果：碰到怪物时通知它被丢中（OnThrowHit）并消失；没碰到则destroyTime秒后消失
/// </summary>
public class Nut : MonoBehaviour
{
    public float destroyTime = 3f;

    void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.MonsterTriggerIndex)
        {
            // DontRequireReceiver avoids an error when the monster has no OnThrowHit. The nut is
            // destroyed either way.
            other.SendMessage("OnThrowHit", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }
}
