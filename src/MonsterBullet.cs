/*
 * Moves a bullet fired by Monster.Shoot a fixed amount each physics step. It hurts the player on
 * contact unless the player is invincible, is destroyed by layers in destoryLayer, and expires
 * after destroyTime seconds.
 */
using UnityEngine;

public class MonsterBullet : MonoBehaviour
{
    public float destroyTime = 3.0f;
    public Vector3 moveSpeed;
    public LayerMask destoryLayer;
    public AudioClip destorySound;
    public GameObject destoryExplode;
    public GameObject hitParitcle;
    /// <summary>
    /// Multiplies moveSpeed each physics step. SetMdir fills it with the enemy's attack direction,
    /// so -1 mirrors the travel. The step distance does not scale with the step length.
    /// </summary>
    private int mdir = 1;
    void Awake()
    {
    }

    public void SetMdir(int dir)
    {
        mdir = dir;
    }

    void Update()
    {
        this.destroyTime -= Time.deltaTime;
        if (this.destroyTime < 0)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    private void FixedUpdate()
    {
        this.transform.position += mdir * moveSpeed;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only hits the player when invincibleStopTime is negative. mdir is passed to OnHurt as
        // the push direction.
        if (other.gameObject == PlayerControl.self.gameObject && PlayerControl.self.invincibleStopTime < 0f)
        {
            PlayerControl.self.PlayHitEffect(hitParitcle);
            PlayerControl.self.OnHurt(mdir, false);
            GameObject.Destroy(this.gameObject);
            NGUITools.PlaySound(destorySound, GameRecordUtil.EffectVolumn);
            if (destoryExplode != null)
            {
                GameObject.Instantiate(destoryExplode, transform.position, Quaternion.identity);
            }
        }
        else
        {
            // Mask test on the hit object's layer: layer 8 checks bit 256. Layers outside the mask
            // pass through.
            bool contains = (destoryLayer.value & (1 << other.gameObject.layer)) != 0;
            if (!contains) return;
            GameObject.Destroy(this.gameObject);
            NGUITools.PlaySound(destorySound, GameRecordUtil.EffectVolumn);
            if (destoryExplode != null)
            {
                GameObject.Instantiate(destoryExplode, transform.position, Quaternion.identity);
            }
        }
    }

}
