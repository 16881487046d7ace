/*
 * Drives one enemy through patrol, optional chase, shooting, hurt flashing, knockback, death and a
 * suction mode. FixedUpdate is the single loop. It first makes a shooting decision. While the hit
 * trigger is enabled, it then applies knockback or walking velocity, flash timing, the turn
 * animation and the shot timers. Once the trigger is disabled it only plays out the death and
 * destroys the object. OnHit, OnStepHit and OnExplode lower hp and open a hurt window, and the
 * last hit reaches OnDead, which records score and combo and disables the colliders. InitAdsored
 * and FinishAdsorbed are called by AdsorbedItem to freeze and later hide the enemy.
 */
using UnityEngine;
using ZPStudio;
using DG.Tweening;
using System;

public class Monster : MonoBehaviour
{
    public int maxHP = 100;
    #region 方向
    public int direction = 1; // x轴，-1为左， 1为右
    #endregion
    /// <summary>
    /// Current hit points. Each accepted hit removes exactly one, so maxHP works as a hit count.
    /// Filled from maxHP in Awake, SetHp and ResetState.
    /// </summary>
    private int hp;

    public float force;
    /// <summary>
    /// Seconds since the last knockback began. OnHit sets it to 0, and it becomes float.MinValue
    /// when the knockback ends, which keeps the knockback branch in FixedUpdate off until the next
    /// hit.
    /// </summary>
    private float curBackTime = 0;
    public float backTime; // 击退时间
    /// <summary>
    /// Velocity applied on a hit: x is multiplied by the player's facing so the enemy is pushed
    /// along the swing, and y is used as is.
    /// </summary>
    public Vector3 backAddForce;

    public bool doTurn = false;
    public bool isAttack = false;
    private bool isDead = false;

    /// <summary>
    /// While enabled, the enemy counts as alive: FixedUpdate runs the live logic and the hit
    /// handlers accept hits. OnDead and FinishAdsorbed disable it.
    /// </summary>
    public Collider trigger;
    public Collider triggerAttack;
    public GameObject monster;
    public GameObject effect;
    public Transform effectPivotTrans;
    public float deadFadeTime = 10f;

    public AudioClip deadClip;
    public AudioClip hurtClip;
    public AudioClip headHitClip;
    public AudioClip effectClip;
    public AudioClip walkClip;
    public int score = 10;
    public int bounceForce = 30;
    /// <summary>
    /// Turn blend between 0 (facing left, model rotated 180 degrees) and 1 (facing right, model at
    /// 0 degrees).
    /// </summary>
    float turnTime = 0;

    Animator animator;
    int hitLeftHash = Animator.StringToHash("IsHitLeft");
    int hitRightHash = Animator.StringToHash("IsHitRight");
    int hurtHash = Animator.StringToHash("IsHurt");
    int deadHash = Animator.StringToHash("IsDead");
    int directionHash = Animator.StringToHash("Direction");
    int walkHash = Animator.StringToHash("Base Layer.Walk");
    int hurtStateHash = Animator.StringToHash("Base Layer.Hurt");
    int attackHash = Animator.StringToHash("Base Layer.Attack");
    int idleHash = Animator.StringToHash("Base Layer.Idle");
    Vector3 startPosition;

    public bool doChase = false;
    public float watchRadius = 5f;
    /// <summary>
    /// Remaining hurt window; OnHit and OnStepHit ignore hits while it is above zero. It starts at
    /// 2, so the first 2 seconds of live updates also ignore hits.
    /// </summary>
    float hurtTime = 2f;
    public float hurtLastTime = 5f;
    /// <summary>
    /// Flash phase counter. Bodies are shown while it is positive and hidden while it runs from 0
    /// down to -hurtflashFadeTime.
    /// </summary>
    public float hurtflashStopTime;
    public float hurtflashFadeTime = 0.2f;
    bool isHurt = false;
    public Vector3 huetBackVec = new Vector3(10, 0, 0);
    /// <summary>
    /// Set once the player enters watchRadius during a chase; after Awake nothing in this class
    /// clears it.
    /// </summary>
    bool isFind = false;

    public bool dropBigCoin = false;

    /// <summary>
    /// Shared by every Monster: while it is false, no enemy gets a walking velocity.
    /// </summary>
    public static bool isCanWalk = true;

    public GameObject[] bodys;

    //是否是射击怪
    public bool isShootMonster;
    //射击的时间间隔
    public float shootCD;
    //射击CD
    private float mShootCD;
    //起始的攻击时间，配合动画使用，以击中的动作的时间来设置，单位为（秒）
    public float startAttackTime;
    //起始攻击时间倒数
    private float mStartAttTime;
    public float attackRange = 10;
    //攻击方向
    private int mAttackDir;
    //相对于bullet初始的位置
    public Vector3 shootSwift;
    //射击的方向
    public Vector3 shootDirection;
    //射击的力度
    public float shootForce;
    //音效
    public AudioClip shootSound;
    public GameObject shootPrefab;
    public GameObject hitPoint;

    public Rigidbody mRigidbody;
    /// <summary>
    /// Set by InitAdsored; FixedUpdate then returns at once and leaves movement to the suction
    /// pull.
    /// </summary>
    private bool isAdsorbed = false;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        startPosition = transform.position;
        mRigidbody = GetComponent<Rigidbody>();

        isFind = false;
        // The looping walk sound starts only if effect volume is above zero at spawn.
        if (walkClip != null && GameRecordUtil.EffectVolumn > 0)
        {
            this.GetComponent<AudioSource>().loop = true;
            this.GetComponent<AudioSource>().clip = walkClip;
            this.GetComponent<AudioSource>().Play();
        }
        hp = maxHP;
        isAttack = false;
    }

    /// <summary>
    /// Returns false only when turnTime has settled, within 1e-6, on the end that matches
    /// direction: 1 when facing right, 0 when facing left. Any value in between means the model is
    /// still rotating.
    /// </summary>
    bool isInTurning()
    {
        if (direction == 1 && (Mathf.Abs(turnTime - 1) < 1e-06f) || (direction == -1 && (Mathf.Abs(turnTime - 0) < 1e-06f)))
        {
            return false;
        }
        return true;          
    }

    private void FixedUpdate()
    {
        if (this.isAdsorbed) return;
        // Shooting decision. A player within attackRange on x and in front (signed x offset times
        // direction >= 0) starts OnAttack once the cooldown is zero. A player behind makes the
        // enemy turn, but only after any turn in progress has finished, so it does not flip every
        // step. Leaving the range ends the attack.
        if (this.isShootMonster && trigger.enabled == true)
        {
            if (hp > 0)
            {
                if (PlayerControl.self && Mathf.Abs(PlayerControl.self.transform.position.x - gameObject.transform.position.x) < attackRange && !isHurt)
                {
                    if ((PlayerControl.self.transform.position.x - gameObject.transform.position.x) * direction >= 0)
                    {
                        if (mShootCD <= 0)
                        {
                            OnAttack();
                            mStartAttTime = startAttackTime;
                            mShootCD = shootCD;
                        }
                    }
                    else if (!isInTurning())
                    {
                        isAttack = false;
                        animator.Play(walkHash);
                        doChase = false;
                        OnTurn();
                    }
                }
                else
                {
                    if (isAttack)
                    {
                        isAttack = false;
                        animator.Play(walkHash);
                        doChase = false;
                    }
                }
            }
        }

        if (GameState.state == eGameState.mission_complete)
        {
            gameObject.SetActive(false);
        }

        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Death branch. Once the dead-tagged animation passes 80%, or isDead is set (0.5 s after
        // OnDead), the model, while still shown, is hidden, the coin is spawned and the effect is
        // shown. deadFadeTime, 10 s by default, then counts down to destroying the whole object.
        if (!trigger.enabled)
        {
            if (stateInfo.IsTag("Dead") || isDead)
            {
                if (stateInfo.normalizedTime > 0.8f && monster.activeSelf)
                { 
                    monster.SetActive(false);

                    CreateBigCoin();
                    if (effect)
                    {
                        effect.transform.position = effectPivotTrans.position;
                        effect.SetActive(true);                       
                    }
                }                                 
            }

            this.deadFadeTime -= Time.deltaTime;
            if (deadFadeTime < 0)
            {
                GameObject.Destroy(this.gameObject);
            }
            return;
        }

        CheckPlayer();
        // Knockback. Each step pulls x velocity toward zero by the factor curBackTime/backTime, so
        // braking grows as time passes. For example, with backTime 0.5 and 0.25 s elapsed, a vx of
        // 8 becomes 4. At factor 1, x is zero. y loses 9.8 per second.
        if (curBackTime >= 0f && backTime > 0f)
        { 
            curBackTime += Time.deltaTime;
            float speedX = Mathf.Lerp(mRigidbody.velocity.x, 0, curBackTime / backTime);
            float speedY = mRigidbody.velocity.y - 9.8f * Time.deltaTime;
            mRigidbody.velocity = new Vector3(speedX, speedY, 0);

            if (curBackTime >= backTime)
            {
                curBackTime = float.MinValue;
            }
        }
        else if (doChase && !isHurt)
        {
            // Chase. Once the player has been seen, the enemy turns its transform toward them and
            // moves straight at them in the xy plane.
            if (isFind && stateInfo.fullPathHash == walkHash && !isAttack )
            {
                Vector3 dir = PlayerControl.self.transform.position - this.transform.position;
                dir.z = 0;
                dir.Normalize();

                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 5);

                // Speed is force * deltaTime, so it depends on the physics step: force 500 with a
                // 0.02 s step gives 10 units per second. This replaces the y velocity as well.
                mRigidbody.velocity = (dir * force * Time.deltaTime);
            }
            else if (stateInfo.fullPathHash == walkHash && isCanWalk && !isAttack )
            {
                mRigidbody.velocity = (new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0));
            }
        }
        else if (stateInfo.fullPathHash == walkHash && isCanWalk && !isAttack )
        {
            mRigidbody.velocity = (new Vector3(direction * force * Time.deltaTime, mRigidbody.velocity.y, 0));
        }
                
        // Counts down on every live step, hurt or not, because the same timer gates the next
        // accepted hit.
        hurtTime -= Time.deltaTime;
        if (isHurt && hurtTime > 0f)
        {
            hurtflashStopTime -= Time.deltaTime;
            // With hurtflashFadeTime 0.2, the counter runs from 0.2 to -0.2, giving 0.2 s visible
            // and 0.2 s hidden, repeated until hurtTime runs out.
            if (hurtflashStopTime < -hurtflashFadeTime)
            {
                hurtflashStopTime = hurtflashFadeTime;
            }

            OnFlash(hurtflashStopTime > 0f);
        }
        else
        {
            // Outside the hurt window, bodies are forced visible.
            OnFlash(true);
            isHurt = false;
        }

        // An enemy with hp at zero, waiting for OnDead's delayed call, stops turning and shooting.
        if (hp <= 0) return;
        if (doTurn)
        {
            turnTime = Mathf.Clamp(turnTime, 0f, 1f);
            // Maps turnTime to a y angle: 0 gives 180 degrees and 0.5 gives 90. The next line
            // moves turnTime by deltaTime*5 of the remaining gap, which is 10% at a 0.02 s step.
            animator.transform.localRotation = Quaternion.Euler(0, Mathf.Lerp(180, 0, turnTime), 0);
            turnTime = Mathf.Lerp(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * 5);
           
        }

        mShootCD -= Time.deltaTime;
        if (mShootCD < 0)
        {
            mShootCD = 0;
        }

        if (isAttack && isShootMonster)
        {
            // mStartAttTime was set to startAttackTime by the shooting decision. When it crosses
            // zero, Shoot fires once, and float.MaxValue blocks further shots until the next
            // attack cycle.
            mStartAttTime -= Time.deltaTime;
            if (mStartAttTime < 0)
            {
                Shoot();
                mStartAttTime = float.MaxValue;
            }
        }
    }

    void CheckPlayer()
    {
        // Searches only while chasing and before the player is found; Layer.player is the overlap
        // mask.
        if (!doChase || isFind)
        {
            return;
        }

        Collider[] cols = Physics.OverlapSphere(transform.position, watchRadius, Layer.player);
        if (cols.Length > 0)
        {
            isFind = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Patrolling enemies reverse at turn markers; chasing ones ignore them.
        if (!doChase && other.gameObject.layer == Layer.TurnTriggerIndex)
        {
            OnTurn();
        }      
    }

    public void OnTurn()
    {
        direction = (direction == 1) ? -1 : 1;
    }
    /// <summary>
    /// 被boss复活
    /// </summary>
    public void OnReset()
    {
        animator.Play(walkHash);
        isAttack = false;
    }

    /// <summary>
    /// 被攻击
    /// </summary>
    public void OnHit()
    {
        // A hit counts only while the enemy is alive and outside the hurt window.
        if (!trigger.enabled) return;
        if (hurtTime > 0) return;
        hp--;

        hurtTime = hurtLastTime;
        isHurt = true;
        curBackTime = 0;
        mRigidbody.velocity = new Vector3(PlayerControl.self.Direction * backAddForce.x, backAddForce.y, 0);

        if (hp <= 0)
        {
            triggerAttack.enabled = false;
            // Death is deferred by a quarter of backTime, so the knockback plays first; Max of one
            // value is that value, e.g. backTime 0.4 gives 0.1 s. Facing right sets the hit-left
            // flag. Passing true makes OnDead skip the dead flag and dead clip.
            BackgroundWorker.Instance.Play(Mathf.Max(0.25f * backTime), delegate()
            {
                if (direction == 1)
                {
                    animator.SetBool(hitLeftHash, true);
                }
                else
                {
                    animator.SetBool(hitRightHash, true);
                }
                GameTools.PlayEff(GetComponent<AudioSource>(), effectClip);
                OnDead(true);
            });
        }
    }

    //球滚动撞击
    private void OnRoundBall()
    {      
        OnSpinBall();
    }

    //迪迦旋转技能
    private void OnSpinBall()
    {
        if (!trigger.enabled) return;
        OnHit();
    }

    /// <summary>
    /// 怪被炸弹等炸了
    /// </summary>
    public void OnExplode ()
    {
        OnExplode((GameObject)null);
    }

    /// <summary>
    /// 怪被炸弹等炸了
    /// </summary>
    public void OnExplode(ExplodeType et)
    {
        OnExplode((GameObject)null);
    }

    /// <summary>
    /// 怪被炸弹等炸了
    /// </summary>
    public void OnExplode( GameObject hitParitcle)
    {
        // An explosion counts as an ordinary hit; the particle spawns only when both it and
        // hitPoint are set.
        OnHit();

        if (hitParitcle != null && hitPoint != null)
        {
            Instantiate(hitParitcle, hitPoint.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// 被丢到的瓶子碰到
    /// </summary>
    public void OnThrowHit()
    {
        // A thrown-object hit is a stomp hit without bouncing the player.
        OnStepHit(false);
    }

    /// <summary>
    /// 出拳
    /// </summary>
    public void OnAttack()
    {
        // Restarts the attack animation only if it is not already playing. mAttackDir keeps the
        // facing at attack start, which is later passed to bullets.
        if (animator.GetCurrentAnimatorStateInfo(0).nameHash != attackHash)
        {
            animator.Play(attackHash);
        }

        isAttack = true;
        doChase = true;
        mAttackDir = direction;
    }

    public void EndAttack()
    {
        isAttack = false;
        animator.Play(walkHash);
        doChase = false;
    }
    public void OnStepHit(bool isStep = true)
    {
        if (!trigger.enabled) return;

        // Unlike OnHit, a non-lethal stomp applies no knockback; it only sets the hurt flag and
        // plays the hurt clip.
        if (hurtTime > 0) return;
        hp--;

        if (hp > 0)
        {
            animator.SetBool(hurtHash, true);

            hurtTime = hurtLastTime;
            isHurt = true;
            GameTools.PlayEff(GetComponent<AudioSource>(), hurtClip);
        }
        else
        {
            triggerAttack.enabled = false;
            OnDead(false);
        }

        if (isStep)
        {
            // Only a real stomp bounces the player by bounceForce.
            PlayerControl.self.ApplyStep();
            PlayerControl.self.OnBounce(bounceForce);
        }
    }

    public void OnFlash(bool visible)
    {
        for (int i = 0; i < bodys.Length; ++i )
        {
            if (null != bodys[i])
            {
                bodys[i].SetActive(visible);
            }
        }

    }

    public void OnFallBack()
    {
    }

    /// <summary>
    /// 头部被攻击后的反应
    /// </summary>
    public void OnHeadHit()
    {
        // Throws the enemy upward at bounceForce while keeping its x and z velocity.
        mRigidbody.velocity = new Vector3(mRigidbody.velocity.x, bounceForce, mRigidbody.velocity.z);
        GameTools.PlayEff(this.GetComponent<AudioSource>(), this.headHitClip);
    }

    //是否直接死亡
    public void OnDead(bool isDirectDie)
    {
        // Disabling the trigger switches FixedUpdate to the death branch. Disabling the body
        // collider and making the body kinematic stops further physics contact.
        trigger.enabled = false;

        GetComponent<Collider>().enabled = false;
        mRigidbody.isKinematic = true;

        PlayerConfig config = ConfigManager.Instance.GetConfig<PlayerConfig>("Player");
        TSingleton<TmpRecordMgr>.Instance.playerStat.Score += score;
        TSingleton<TmpRecordMgr>.Instance.playerStat.Enemy ++;
        TSingleton<TmpRecordMgr>.Instance.playerStat.Soul++;
       
        PlayerControl.self.comboCount ++;
        // The combo sound index is clamped to the array: with 5 sounds, combo 7 plays index 4.
        GameTools.PlayEff(GetComponent<AudioSource>(), config.comboSounds[Mathf.Clamp(PlayerControl.self.comboCount,0, config.comboSounds.Length - 1)]);
        if (!isDirectDie)
        {
            animator.SetBool(deadHash, true);
            GameTools.PlayEff(GetComponent<AudioSource>(), deadClip);
        }
        PlayPanel.self.attackEffect.SetActive(false);

        // isDead is set 0.5 s later, letting the death branch finish even when no dead animation
        // plays.
        BackgroundWorker.Instance.Play(0.5f , delegate()
            {
                isDead = true;
            });         
    }

    private void CreateBigCoin()
    {
        // Spawns one coin at the configured offset from the enemy, and only when dropBigCoin is
        // set.
        if (!dropBigCoin) return;

        MonsterConfig config = ConfigManager.Instance.GetConfig<MonsterConfig>("MonsterConfig");
        GameObject bigCoin = Instantiate(config.bigCoin, transform.position + config.bigCoinShift, Quaternion.identity);
        bigCoin.SetActive(true);
    }

    public void ResetState()
    {
        // Puts the enemy back at its spawn point and restores its model, hp, triggers, collider and
        // physics. deadFadeTime goes back to 10 s.
        this.transform.position = this.startPosition;
        this.gameObject.SetActive(true);
        monster.SetActive(true);
        hp = maxHP;
      
        animator.SetBool(deadHash, false);
        animator.Play(walkHash);
        trigger.enabled = true;
        triggerAttack.enabled = true;

        GetComponent<Collider>().enabled = true;
        mRigidbody.isKinematic = false;
        deadFadeTime = 10f;
        isDead = false;
    }

    public void SetHp(int value)
    {
        // Sets both the maximum and the current hp; one hit removes one point.
        maxHP = value;
        hp = maxHP;
    }

    public void Shoot()
    {   
        if(shootPrefab != null)
        {
            // The spawn offset is mirrored on x by facing: (1, 0.5, 0) while facing left spawns at
            // x - 1.
            Vector3 offset = shootSwift;
            offset.x *= direction;
            GameObject bullet = Instantiate(shootPrefab, this.transform.position + offset, shootPrefab.transform.rotation);
            bullet.GetComponent<MonsterBullet>().SetMdir(mAttackDir);
            // Facing left rotates the bullet 180 degrees about y.
            if (direction < 0)
            {
                bullet.transform.eulerAngles += new Vector3(0, 180f, 0);
            }
            if (null != bullet.GetComponent<Rigidbody>() && !bullet.GetComponent<Rigidbody>().isKinematic)
            {
                // Only a non-kinematic bullet rigidbody gets the launch velocity (shootDirection *
                // shootForce, x mirrored by facing), and only then is the shoot sound played.
                Vector3 shootDir = shootDirection * shootForce;
                shootDir.x *= direction;
                bullet.GetComponent<Rigidbody>().velocity = shootDir;
                GameTools.PlayEff(GetComponent<AudioSource>(), shootSound);
            }     
        }
        else if(Mathf.Abs(PlayerControl.self.transform.position.x - gameObject.transform.position.x) < attackRange)
        {
            if(Mathf.Abs(PlayerControl.self.transform.position.y - gameObject.transform.position.y) < 3.0f)
            {
                if ((PlayerControl.self.transform.position.x - gameObject.transform.position.x) * direction >= 0)
                {
                    PlayerControl.self.OnHurt(direction, false);
                }
            }
        }                     
    }

    #region 蹦字部分
    public void InitAdsored()
    {
        // Hides both trigger objects, stops motion and gravity, and halts FixedUpdate so the pull
        // alone moves the enemy.
        isAdsorbed = true;
        this.trigger.gameObject.SetActive(false);
        this.triggerAttack.gameObject.SetActive(false);
        this.mRigidbody.velocity = Vector3.zero;
        this.mRigidbody.useGravity = false;
    }
    public void FinishAdsorbed()
    {
        // The end of the pull removes the enemy from physics and hides its model; it gives no
        // score and drops no coin.
        this.GetComponent<Collider>().enabled = false;
        mRigidbody.isKinematic = true;

        trigger.enabled = false;
        monster.SetActive(false);
    }
    #endregion
}
