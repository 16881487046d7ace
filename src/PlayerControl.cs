/*
 * Drives a side-scrolling player character along the x axis: it reads timers and input-driven
 * fields, applies movement through a Rigidbody, resolves ground and wall contacts, and tracks
 * health, attacks, throws, flight, bounces and riding. Update runs once per frame and counts down
 * every timer (invincibility, injury, slide, attack, push, jump windows). It also turns requested
 * jumps into jump starts and mirrors state into the Animator. FixedUpdate calls updatePosition,
 * which turns the shared fields moveSpeed, isGrounded, isJumping and the bounce flags into a
 * Rigidbody velocity or MovePosition, while the collision callbacks rewrite grounding, blocking
 * and pushing between steps. While riding, jump and move animation goes to RiderControl instead of
 * the Animator. Awake sets the static self and loads the config before anything else runs, and
 * OnInitOver switches the game from init to running.
 */
using System;
using ZPStudio;
using DG.Tweening;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;


/// <summary>
/// A single live instance is expected, reached through the static self field that Awake assigns.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static PlayerControl self;
    Animator animator;

    /// <summary>
    /// Horizontal speed factor: most movement branches set moveSpeed.x to force times speed.
    /// </summary>
    public float force;

    /// <summary>
    /// Peak horizontal factor for a timed slide without a spline, scaled by speed and eased out
    /// over the last two seconds.
    /// </summary>
    public float slideForce;

    /// <summary>
    /// Initial upward speed of a jump; during the jump the vertical speed is jumpForce plus gravity
    /// times the time since take-off.
    /// </summary>
    public float jumpForce;

    /// <summary>
    /// Negative acceleration used in the jump formula and the airborne integration; reset to
    /// normalGravity on leaving ground and set to 0 during a weightlessness bounce.
    /// </summary>
    public float gravity;

    public Flight flight;
    public float checkPointOffset;
    public float checkPointRadius;

    public Transform headTransform;
    public Transform frontTransform;
    /// <summary>
    /// Counts down in Update; while above zero, damage, explosions and monster attacks are ignored,
    /// and at or below zero isHurtOver becomes true.
    /// </summary>
    public float invincibleStopTime;
    /// <summary>
    /// Counts down in Update; while positive and the hurt animation is over the suit flashes, and
    /// above 2.5 updatePosition applies hurtBackVec knockback.
    /// </summary>
    public float injureTime;
    private float jumpTime;
    public float jumpFadeTime;
    /// <summary>
    /// Signed move input; its sign sets direction, and slides force it to plus or minus 1.
    /// </summary>
    public float speed;

    public float turnSpeed = 10f;
    public float secondJumpLastTime = 0.5f;
    public float attackFadeTime = 2f;
    public float flashFadeTime = 0.2f;
    public bool isTouched;

    /// <summary>
    /// Facing, plus 1 or minus 1; it mirrors throws and knockback and drives turnTime.
    /// </summary>
    int direction;
    /// <summary>
    /// Parameter hashes are computed once per instance and must match the names in the Animator
    /// controller.
    /// </summary>
    int speedHash = Animator.StringToHash("Speed");
    int attackHash = Animator.StringToHash("Attack");
    int pushHash = Animator.StringToHash("Push");
    int directionHash = Animator.StringToHash("Direction");
    int winHash = Animator.StringToHash("IsWin");
    int jumpHash = Animator.StringToHash("Jump");
    int secondJumpTimeHash = Animator.StringToHash("SecondJumpTime");
    int groundedHash = Animator.StringToHash("IsGrounded");
    int xiongdaDeadHash = Animator.StringToHash("XiongDaDead");
    int initHash = Animator.StringToHash("Init");
    int slideTimeHash = Animator.StringToHash("SlideTime");
    int heightHash = Animator.StringToHash("Height");
    int yVelocityHash = Animator.StringToHash("Y_Velocity");
    int flightHash = Animator.StringToHash("IsFlight");
    int throwHash = Animator.StringToHash("DoThrow");
    /// <summary>
    /// Full-path state hashes are compared against stateInfo.fullPathHash to tell which animation
    /// state layer 0 is in.
    /// </summary>
    int jumpNameHash = Animator.StringToHash("Base Layer.Jump");
    int doubleJumpHash = Animator.StringToHash("Base Layer.Double Jump");
    int inAirNameHash = Animator.StringToHash("Base Layer.jump_air");
    int hurtNameHash = Animator.StringToHash("Base Layer.GuangtouDead");
    int flightNameHash = Animator.StringToHash("Base Layer.Flight");
    int throwNameHash = Animator.StringToHash("throw.throw");
    int hammerNameHash = Animator.StringToHash("throw.hammer");
    int hammerHash = Animator.StringToHash("UseHammer");
    int deadNameHash = Animator.StringToHash("Base Layer.XiongdaDead");
    int tongueAttack = Animator.StringToHash("absorbed");
    int normalHash = Animator.StringToHash("Normal");
    int roleRiderHash = Animator.StringToHash("IsRiding");

    [HideInNormalInspector]
    public float turnTime;
    [HideInNormalInspector]
    public bool isGrounded;
    GameObject curGroundedObj;
    bool isHead;
    bool firstJump;
    bool secondJump;
    float secondJumpTime;
    float firstJumpTime;
    bool isJumping;
    public Vector3 hurtBackVec = new Vector3(15, 30, 0);
    float attackColliderRadius = 1.8f;
    int maxHp = 1;
    /// <summary>
    /// A positive value is a jump request; updatePosition consumes it by setting it to -1 and
    /// starting the first or second jump.
    /// </summary>
    public float wantedJumpTime;
    /// <summary>
    /// Set after more than 0.2 s airborne with vertical speed below -5; it turns a monster contact
    /// into a stomp and triggers landing smoke and sound.
    /// </summary>
    bool isFall;
    float flyTime;
    bool doAttack;
    /// <summary>
    /// Attack window countdown; while above zero monster contacts hit them, monster attacks are
    /// ignored and the attack animation plays.
    /// </summary>
    float attackStopTime;
    public GameObject attackEffect;
    float hammerCD;
    public float hammerInterval;
    public GameObject throwPrefab;
    public GameObject hammerPrefab;
    public Vector3 throwShift;
    public Vector3 throwDirection;
    public float throwForce;
    public AudioClip throwSound;
    /// <summary>
    /// Signed slide timer: positive slides right, negative slides left, and Update moves it toward
    /// zero by elapsed time.
    /// </summary>
    public float slideStopTime;
    public bool slideInit = false;
    [Header("角色模型")]
    public GameObject roleSkin;
    [Header("角色头部")]
    public GameObject roleHead;
    public GameObject[] bodys;
    /// <summary>
    /// Oscillates between flashFadeTime and -flashFadeTime to toggle suit visibility while injured.
    /// </summary>
    float flashStopTime;
    public GameObject gun;
    public float magnetTime;

    public bool isXiongdaDead;
    public bool isHurtOver;
    public Vector3 groundPosition;
    public Vector3 groundNormal;
    public float propWaitTime = 0.1f;
    public int propXfix = 5;
    public float propXSpeed = 20;
    public float propYSpeed = 10;
    public bool IsControlJump = true;

    public GameObject stepEffect;
    public ParticleEmitter fallGroundEmitter;
    public ParticleEmitter attackEmitter;
    public AudioClip jumpSound;
    public AudioClip secondJumpSound;
    public AudioClip fallGroundSound;
    public AudioClip manAttackSound;
    public AudioClip bearAttackSound;
    public AudioClip guangtouDeadSound;
    public AudioClip bearHurtSound;
    public AudioClip bearDeadSound;
    public AudioClip pushSound;
    public AudioClip winSound;
    public AudioClip resurrectSound;
    public AudioClip enterSound;
    float pushTime;
    /// <summary>
    /// Every 30 seconds one nut is added while nutAddLimit stays above zero.
    /// </summary>
    float nutAddTime;
    int nutAddLimit;
    public event Action resurrectEvent;
    public static event Action gameStartOverEvent;
    /// <summary>
    /// Gravity restored whenever the player leaves ground or a weightlessness bounce ends.
    /// </summary>
    private float normalGravity = -170;



    //宠物HP回复
    bool petHpRevert;
    /// <summary>
    /// Percent chance, checked against a roll of 0 to 99, that a survived hit restores two
    /// half-units while petHpRevert is set.
    /// </summary>
    int hpRevertChance;
    /// <summary>
    /// Collider size captured in Awake, restored by AdjustCollider and used as the body extents by
    /// CheckEdge.
    /// </summary>
    float normalColliderRadius;
    float normalColliderHeight;
    float currentColliderRadius;
    float currentColliderHeight;


    public CapsuleCollider playerCollider;
    private Vector3 velocity;
    private PlayerConfig playerConfig;
    /// <summary>
    /// Parent x from the previous physics step, used to measure how far a carrying platform moved.
    /// </summary>
    float parentPreX;
    /// <summary>
    /// Health in half-units: a full hit costs 2, a half hit 1, and the UI shows the value divided
    /// by two, rounded up.
    /// </summary>
    int curHp;
    public int comboCount;
    Transform tr;
    /// <summary>
    /// Ground and head casts only run when the position differs from this stored value.
    /// </summary>
    Vector3 preCheckHGPos;
    AnimatorStateInfo stateInfo;
    bool isInTransition;

    /// <summary>
    /// Raised just before and just after updatePosition inside FixedUpdate, so subscribers see the
    /// state before and after each movement step.
    /// </summary>
    public static event Action beforeFixedUpdate;
    public static event Action afterFixedUpdate;

    // 宠物相关
    public GameObject petPosition;
    public PetStruct[] petFbx;
    private GameObject _petFbx;
    private GameObject pet;
    private bool petInit = false;
    int petSpeed;

    /// <summary>
    /// True while the current jump was started by OnBounce; it switches the vertical formula to
    /// bounceSpeed and adds bounceSpeed.x to horizontal motion.
    /// </summary>
    public bool isBounce;

    public Prop[] prop;
    public Vector3 propMovement;
    /// <summary>
    /// Launch velocity of the current bounce, kept for the whole jump because moveSpeed.y is
    /// recomputed from it each step.
    /// </summary>
    Vector3 bounceSpeed;
    bool isUseGun;
    public bool isUseHammer;

    public GameObject hitPoint;
    bool phyChange;

    /// <summary>
    /// The Animator hash component is added first, and curHp is filled last through GetRealMaxHp,
    /// which needs RoleID and ride records.
    /// </summary>
    void Awake()
    {
        AddAnimatorHash();
        self = this;
        mRigidbody = GetComponent<Rigidbody>();
        tr = transform;
        animator = gameObject.GetComponentInChildren<Animator>();

        setGunVisible(false);
        attackEffect.SetActive(false);
        GameState.state = eGameState.init;
        playerCollider = GetComponent<Collider>() as CapsuleCollider;
        this.currentColliderRadius = this.normalColliderRadius = this.playerCollider.radius;
        currentColliderHeight = normalColliderHeight = playerCollider.height;

        // Without a ConfigManager, every MonoBehaviour under the config resources folder is loaded
        // and the one named Player is kept; a later match overwrites an earlier one.
        if (ConfigManager.Instance != null)
        {
            playerConfig = ConfigManager.Instance.GetConfig<PlayerConfig>("Player");
        }
        else
        {
            var config = Resources.LoadAll<MonoBehaviour>("config");
            for (var i = 0; i < config.Length; i++)
            {
                if (config[i].name == "Player")
                {
                    playerConfig = config[i] as PlayerConfig;
                }
            }
        }

        isXiongdaDead = false;
        isHurtOver = true;
        // This may consume a carried-over OldHp, so the next GetRealMaxHp call returns the normal
        // maximum.
        curHp = GetRealMaxHp();
        direction = 1;
        turnTime = 1;

        PlayerUpdate.ReadXml();

        phyChange = false;
    }

    /// <summary>
    /// The camera starts close at z -30; OnInitOver moves it out to CamDistance once the intro is
    /// over.
    /// </summary>
    void Start()
    {
        GameTools.PlayEff(
            GetComponent<AudioSource>(), enterSound
        );
        CameraControl.self.adjustments.z = -30;
        tongueGo.gameObject.SetActive(false);
    }

    /// <summary>
    /// A positive OldRoleId is written back to the RoleID record when the player object is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (TSingleton<TmpRecordMgr>.Instance.OldRoleId > 0)
        {
            GameRecordUtil.SetInt(RecordID.RoleID, TSingleton<TmpRecordMgr>.Instance.OldRoleId);
        }
    }

    public void setSuitVisible(bool visible)
    {
        for (int i = 0; i < bodys.Length; ++i)
        {
            if (null != bodys[i])
            {
                bodys[i].SetActive(visible);
            }
        }
    }

    /// <summary>
    /// Does nothing unless isUseGun is set and a gun exists; hiding also moves the gun to layer 8,
    /// showing moves it to layer 0.
    /// </summary>
    public void setGunVisible(bool visible)
    {
        if (isUseGun && gun != null)
        {
            gun.layer = visible ? 0 : 8;
            gun.SetActive(visible);
        }
    }

    public void setUseHammer(bool use)
    {
        isUseHammer = use;
        animator.SetBool(hammerHash, use);
    }

    public bool isInThrowAnim()
    {
        return isInThrow;
    }

    /// <summary>
    /// A pending OldHp is returned once and then zeroed, so later calls fall back to twice
    /// GetMaxHp. For example, role life 3 plus ride life 2 gives 10 half-units. The RealHP setter
    /// and AddUIHP use this as their upper bound, so whichever runs first consumes the pending
    /// value.
    /// </summary>
    public int GetRealMaxHp()
    {
        if (TSingleton<TmpRecordMgr>.Instance.OldHp != 0
        && TSingleton<TmpRecordMgr>.Instance.OldRoleId > 0)
        {
            var realhp = TSingleton<TmpRecordMgr>.Instance.OldHp;
            TSingleton<TmpRecordMgr>.Instance.OldHp = 0;
            return realhp;
        }
        return 2 * GetMaxHp();                    //玩家英雄和坐骑的血加起来
    }

    /// <summary>
    /// A test game always gets 3; otherwise the role level's life is used, and the current ride's
    /// life is added only when that ride is owned and IsJustRole is false.
    /// </summary>
    public int GetMaxHp(bool IsJustRole = false)           //IsJustRole:是否只计算角色的生命
    {
        if (CameraControl.self != null
        && CameraControl.self.IsTestGame)
        {
            return 3;                               //关卡测试临时血量
        }
        int rideLife = 0;
        //角色血量
        var roleID = GameRecordUtil.GetInt(RecordID.RoleID);
        int RoleGrade = GameRecordUtil.GetRoleLevel(roleID);
        HeroLevelConfig levelConfig = ConfigManager.Instance.GetHeroLevelConfig(RoleGrade);

        //坐骑血量
        if (RideDataManager.instance.IsRideHave(RideDataManager.instance.CurRideID))
            rideLife = RideDataManager.instance.GetRideLife(RideDataManager.instance.CurRideID);

        if (IsJustRole)
            return levelConfig.life;

        return levelConfig.life + rideLife;
    }

    /// <summary>
    /// A single gate shared by jumping and throwing: any slide, unfinished hurt, death, flight,
    /// bounce, weightlessness bounce, non-running state or visible start panel blocks it.
    /// </summary>
    public bool isCanJumpOrThrow()
    {
        if (slideStopTime != 0
        || !isHurtOver
        || isXiongdaDead
        || flight.flightEnable
        || isBounce
        || GameState.state != eGameState.running
        || UIManager.instance.IsPanelActive("game_START")
        || isWeightlessnessBounce)
        {
            return false;
        }
        return true;
    }

    SplineController spline;
    float splineTime;
    /// <summary>
    /// With a spline, updatePosition places the player at getPointAtTime(splineTime -
    /// slideStopTime) as the timer runs down. With maxTime 2, the player is at spline time 0.5
    /// after half a second.
    /// </summary>
    public void start_slide(SplineController control, float maxTime)
    {
        spline = control;
        splineTime = maxTime;
        slideStopTime = maxTime;
        if (spline)
        {
            spline.Setup(false);
        }
    }

    public int Direction
    {
        get { return direction; }
    }

    bool dontmove = false;
    public Rigidbody mRigidbody;
    /// <summary>
    /// Freezes the player for cutscene-like holds: Update returns at once and updatePosition only
    /// holds a small downward velocity until unstay clears dontmove.
    /// </summary>
    public void stay()
    {
        moveSpeed = Vector3.zero;
        speed = 0;
        slideStopTime = 0;
        invincibleStopTime = 5;
        animator.SetFloat(slideTimeHash, slideStopTime);
        animator.SetFloat(speedHash, Mathf.Abs(speed));
        animator.SetBool(groundedHash, true);
        animator.SetBool(pushHash, false);
        animator.SetBool(flightHash, false);
        animator.SetBool(jumpHash, false);
        // Advancing the Animator by two seconds settles the new parameter values at once instead
        // of blending over the next frames.
        animator.Update(2);
        dontmove = true;
    }

    public void unstay()
    {
        dontmove = false;
    }

    public void DoInitAni()
    {
        WDebug.WLog("initHash initHash");
        animator.SetTrigger(initHash);
    }

    private Vector3 moveSpeed;
    /// <summary>
    /// One physics step: it resolves throw and hurt states, refreshes grounding, picks vertical
    /// then horizontal speed from the active mode, bends that speed along sloped ground, and
    /// finally applies it. Each branch either sets the Rigidbody velocity directly or moves the
    /// body with MovePosition.
    /// </summary>
    void updatePosition()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        isInTransition = animator.IsInTransition(0);
        // A throw ends once layer 0 leaves the throw state or passes 80 percent of it, and only
        // outside a transition.
        if (isInThrow)
        {
            if (stateInfo.fullPathHash != throwNameHash
            || stateInfo.normalizedTime > .8f)
            {
                if (!isInTransition)
                {
                    setGunVisible(false);
                    isInThrow = false;
                    if (isUseGun)
                    {
                        animator.ResetTrigger(throwHash);
                    }

                }
            }
        }

        // During a throw or hammer animation the body is held at a small downward velocity, and
        // the step skips grounding and movement.
        if (stateInfo.fullPathHash == throwNameHash
        || stateInfo.fullPathHash == hammerNameHash)
        {
            mRigidbody.velocity = new Vector3(0, -9.8f, 0);
            return;
        }

        if (dontmove)
        {
            mRigidbody.velocity = new Vector3(0, -9.8f, 0);
            return;
        }

        // During the first 80 percent of the hurt animation, after death, or in any state other
        // than running, init or mission_complete, only horizontal intent is cleared and the
        // Rigidbody keeps its last velocity.
        if ((stateInfo.fullPathHash == hurtNameHash && stateInfo.normalizedTime <= .8f) || isXiongdaDead
        || (GameState.state != eGameState.running && GameState.state != eGameState.init && GameState.state != eGameState.mission_complete))
        {
            moveSpeed.x = 0;
            return;
        }

        if (mRigidbody.IsSleeping())
        {
            mRigidbody.WakeUp();
        }

        // Capsule casts are skipped while the position has not changed since the last check.
        if (preCheckHGPos != tr.position)
        {
            preCheckHGPos = tr.position;
            CheckGrounded();
            CheckHead();
        }

        CheckEdge();

        // A ground object that was destroyed or deactivated sends no OnCollisionExit, so grounding
        // is dropped here.
        if (isGrounded)
        {
            if (null == curGroundedObj || !curGroundedObj.activeSelf)
            {
                isGrounded = false;
                gravity = normalGravity;
            }
        }

        // Example: after 0.25 s in the air with vertical speed -8, isFall becomes true and the
        // next monster contact is a stomp.
        if (!isGrounded)
        {
            flyTime += Time.deltaTime;
            if (moveSpeed.y < -5 && flyTime > 0.2f)
            {
                isFall = true;
            }
        }
        else
        {
            flyTime = 0;
            slideInit = false;
        }

        if (!isInTransition && !RiderManager.instance.IsRidering)
        {
            animator.SetFloat(speedHash, Mathf.Abs(speed));
        }
        if (!RiderManager.instance.IsRidering)
        {
            animator.SetBool(groundedHash, isGrounded);   //animator参数  判断是否在地面上
        }

        // A jump ends when vertical speed turns negative. Ride 1 ends it at once, other rides end
        // it only on touching ground unless flying, and the bare character ends it at once.
        if (isJumping && (moveSpeed.y < 0))
        {
            if (RiderManager.instance.curRide == 1)          //蒸汽机获取判断
            {
                isJumping = false;
                RideOrRoleJump(isJumping);
            }
            else if (RiderManager.instance.IsRidering)            //其他坐骑
            {
                if (flight.flightEnable)                        //上浮状态 临时处理
                {
                    isJumping = false;
                    RideOrRoleJump(isJumping);
                }
                else
                {
                    if (isGrounded)
                    {
                        isJumping = false;
                        RideOrRoleJump(isJumping);
                    }
                    isBounce = false;
                }
            }
            else
            {
                isJumping = false;
                RideOrRoleJump(isJumping);
            }
        }

        // Landing outside a jump re-arms both the first and second jump.
        if (isGrounded && (!isJumping))                  //角色非跳跃状态
        {
            if (firstJump || secondJump)
            {
                firstJump = secondJump = false;                  //!! isGrounded已经为true 
            }
        }

        // The first request starts jump one and the second starts jump two; further requests are
        // dropped until landing clears both flags. jumpFadeTime 0.1 makes Update start the jump on
        // its next frame.
        if (wantedJumpTime > 0)
        {
            wantedJumpTime = -1;
            if (!firstJump)
            {
                jumpFadeTime = 0.1f;
                firstJump = true;
                secondJump = false;
            }
            else if (!secondJump)
            {
                secondJump = true;
                jumpFadeTime = 0.1f;
            }
        }

        // Overlapping the platform layer or rising faster than 20 moves the player to the flash
        // layer; falling faster than 20 or standing on a platform puts it back.
        if (Physics.CheckSphere(tr.position + playerCollider.center, playerCollider.height / 2 - playerCollider.radius, Layer.platform)
            || moveSpeed.y > 20)
        {
            gameObject.layer = Layer.PlayerFlashIndex;
        }
        else if (moveSpeed.y < -20)
        {
            gameObject.layer = Layer.playerIndex;
        }

        // Time since take-off; Update zeroes it when a jump starts. With jumpForce 60 and gravity
        // -170, vertical speed reaches zero about 0.35 s after take-off, which ends the jump.
        jumpTime += Time.deltaTime;

        flight.fligtObject.SetActive(flight.flightEnable);
        if (isJumping)
        {

            if (isBounce)
            {
                moveSpeed.y = bounceSpeed.y + gravity * jumpTime;
            }
            else
            {
                moveSpeed.y = jumpForce + gravity * jumpTime;
            }
        }
        else if (flight.flightEnable)
        {
            // In flight, vertical speed is a constant lift while the flight control is pressed and
            // a constant sink otherwise.
            moveSpeed.y = flight.isFlightPressed ? flight.flightForce : flight.flightGravity;
        }
        else if (!isGrounded)
        {
            moveSpeed.y += gravity * Time.deltaTime;
        }
        else if (injureTime > 2.5f)
        {
            // Knockback lasts only while injureTime stays above 2.5, so it happens only when the
            // configured invincibility time exceeds 2.5 seconds.
            moveSpeed.y = hurtBackVec.y + gravity * jumpTime;
        }
        else
        {
            moveSpeed.y = 0;
        }

        // Any nonzero slide timer overrides horizontal control, and with a spline it overrides
        // position directly.
        if (slideStopTime != 0)
        {
            if (spline != null)
            {
                tr.position = spline.getPointAtTime(splineTime - slideStopTime);
                moveSpeed = Vector3.zero;
            }
            else
            {

                // Mathf.Lerp clamps its t, so the slide keeps full slideForce times speed until 2
                // s remain and then eases linearly; with 1 s left it is half strength.
                moveSpeed.x = Mathf.Lerp(0, slideForce * speed, Mathf.Abs(slideStopTime / 2));
            }
        }
        else if (tr.parent)
        {
            // The correction is nonzero only when input opposes the parent's motion. For example,
            // a parent moving 0.1 left in a 0.02 s step with speed 1 gives v -10, so moveSpeed.x
            // becomes force plus 10.
            float v = (tr.parent.position.x - parentPreX) * 2 * Mathf.Abs(speed) / Time.deltaTime;
            if (Mathf.Sign(tr.parent.position.x - parentPreX) == Mathf.Sign(speed))
            {
                v = 0;
            }
            moveSpeed.x = force * speed - v;
            parentPreX = tr.parent.position.x;
        }
        else if (isBounce && Mathf.Abs(moveSpeed.x) > 0.01)
        {
            moveSpeed.x = force * speed + bounceSpeed.x;
        }
        else if (injureTime > 2.5f)
        {
            moveSpeed.x = hurtBackVec.x * -direction;
        }
        else
        {
            moveSpeed.x = force * speed;
        }

        moveSpeed.z = 0;


        // Grounded walking speed is redirected along the surface while its length is kept. On flat
        // ground facing right, (10,0,0) stays (10,0,0); on a 45 degree uphill it becomes about
        // (7.07,7.07,0).
        if (isGrounded
        && !isBounce
        && !isJumping
        && moveSpeed != Vector3.zero
        && injureTime < 2.5f)
        {

            // Crossing the body's right axis with the ground normal gives the surface tangent in
            // the x-y plane, and the sign flip below keeps it pointing the way the input moves.
            Vector3 calSpeed = moveSpeed;
            Vector3 normal = Vector3.Cross(tr.right, groundNormal).normalized;
            float spd = Mathf.Sqrt(moveSpeed.sqrMagnitude / normal.sqrMagnitude);
            calSpeed.x = spd * normal.x;
            calSpeed.y = spd * normal.y;

            if (moveSpeed.x * calSpeed.x < 0)
            {
                calSpeed *= -1;
            }
            moveSpeed = calSpeed;
        }

        if(isWeightlessnessBounce)
        {
            moveSpeed = Vector3.zero;
        }



        // Fast falls drive the velocity directly, or add gravity as a force while injured. Any
        // other movement zeroes the velocity and uses MovePosition, with push, weightlessness and
        // the default case each applying speed their own way.
        if (moveSpeed.y <= -20)
        {
            if (mRigidbody.velocity == Vector3.zero
            && MoveSpeedRestrict())
            {
                mRigidbody.velocity = moveSpeed;
            }
            if (injureTime > 0)
            {
                mRigidbody.AddForce(0, gravity, 0);
            }
            else
            {
                mRigidbody.velocity = moveSpeed;
            }
        }
        else if (pushTime > 0)
        {
            // When riding, riderSpeed is added so the ride keeps moving forward while pushing on
            // the ground.
            if (isGrounded)
            {
                if (!RiderManager.instance.IsRidering)
                    mRigidbody.velocity = moveSpeed;
                else
                    mRigidbody.velocity = moveSpeed + riderSpeed;     //附加坐骑移动速度
            }
            else if (isJumping)
            {
                if (front)
                {
                    moveSpeed.x = 0;
                }
                mRigidbody.velocity = Vector3.zero;
                mRigidbody.MovePosition(mRigidbody.position + moveSpeed * Time.deltaTime);
            }
        }
        else if(isWeightlessnessBounce)
        {
            // Progress is the share of weightlessnessDis already covered and picks the speed
            // factor from the curve; with distance 10 and 4 left, the curve is read at 0.6.
            float dis = Vector3.Distance(transform.position, weightlessnessEndPoit);
            float per = (weightlessnessDis - dis) / weightlessnessDis;
            if(per > 1)
            {
                per = 1;
            }
            moveSpeed = WeightlessnessBounceSpeed * mWeightlessnessSpeedCurve.Evaluate(per);
            mRigidbody.velocity = moveSpeed;
        }
        else
        {
            mRigidbody.velocity = Vector3.zero;
            mRigidbody.MovePosition(mRigidbody.position + moveSpeed * Time.deltaTime);

            // MovePosition alone does not press the body onto its support, so a downward force of
            // twice gravity keeps the ground contact.
            if (isGrounded && curGroundedObj)
            {
                mRigidbody.AddForce(new Vector3(0, 2 * gravity, 0));
            }
        }

        // Bounce flags last only as long as the jump they started.
        if (!isJumping)
        {
            isBounce = false;
            isHurtBounce = false;
        }
        if (moveSpeed.y <= 0)
        {
            isEdge = false;
        }

        // Riding posture and ride movement are refreshed every physics step; when not riding, the
        // skin and the tongue anchor are re-parented to the player each step.
        if (RiderManager.instance.IsRidering)            //角色摆姿
        {
            SetRoleRide();
            RideMove();
        }
        else
            ResetRoleRide();
    }
    [HideInInspector]
    public bool isHurtBounce;

    bool front;

    public bool isBounceFixed;
    /// <summary>
    /// While a purchase, gift, role select panel is open or the player is dead, the body is made
    /// kinematic, which also stops FixedUpdate from moving it.
    /// </summary>
    void Update()
    {
        if (dontmove) return;
        if (UIManager.instance.IsPanelActive("nut_pay_panel")
        || UIManager.instance.IsPanelActive("hongbaoPanel")
        || UIManager.instance.IsPanelActive(UIID.GiftBagPanel)
        || UIManager.instance.IsPanelActive("RoleSelectPanel")
        || GameState.state == eGameState.dead)
        {
            mRigidbody.isKinematic = true;
            return;
        }
        if (mRigidbody.isKinematic)
        {
            mRigidbody.isKinematic = false;
        }

        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        isInTransition = animator.IsInTransition(0);

        // The death animation is forced again whenever layer 0 is not in the dead state.
        if (isXiongdaDead && stateInfo.fullPathHash != deadNameHash)
        {
            animator.SetTrigger(xiongdaDeadHash);
            animator.CrossFade(deadNameHash, 0.01f);
        }

        invincibleStopTime -= Time.deltaTime;

        // The hurt phase ends when invincibility runs out or the hurt animation passes 80 percent.
        if (invincibleStopTime <= 0 || (stateInfo.fullPathHash == hurtNameHash && stateInfo.normalizedTime > .8f))
        {
            isHurtOver = true;
        }

        injureTime -= Time.deltaTime;

        // With flashFadeTime 0.2 the suit shows for 0.2 s and hides for 0.2 s, repeating until
        // injureTime runs out.
        if (injureTime > 0 && isHurtOver)
        {
            flashStopTime -= Time.deltaTime;
            if (flashStopTime < -flashFadeTime)
            {
                flashStopTime = flashFadeTime;
            }
            setSuitVisible(flashStopTime > 0);
        }
        else
        {
            setSuitVisible(true);
        }

        // Everything below, including magnet, slide, turning, jumps, attacks and pushing, is
        // skipped until the hurt phase is over and the game is running or complete.
        if (!isHurtOver || isXiongdaDead || (GameState.state != eGameState.running && GameState.state != eGameState.mission_complete))
        {
            return;
        }

        ApplyMagnet();

        nutAddTime -= Time.deltaTime;
        if (nutAddTime < 0 && nutAddLimit > 0)
        {
            TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount++;
            nutAddLimit -= 1;
            nutAddTime = 30;
            PlayPanel.self.UpdateUI();
        }

        // The slide timer runs toward zero whatever its sign.
        slideStopTime = Mathf.MoveTowards(slideStopTime, 0, Time.deltaTime);
        if (!RiderManager.instance.IsRidering)
        {
            if (animator.GetFloat(slideTimeHash) != Mathf.Abs(slideStopTime))
            {
                animator.SetFloat(slideTimeHash, Mathf.Abs(slideStopTime));
            }
        }
        

        // While sliding, speed is forced to the slide direction (0 if slideInit) and
        // attackStopTime is held at 0.1. This keeps the attack state active without showing
        // attackEffect, which needs more than 0.1.
        if (slideStopTime > 0)
        {
            speed = slideInit ? 0 : 1;
            attackStopTime = 0.1f;
        }
        else if (slideStopTime < 0)
        {
            speed = slideInit ? 0 : -1;
            attackStopTime = 0.1f;
        }
        // A zero speed keeps the last facing.
        if (speed > Mathf.Epsilon)
        {
            direction = 1;
        }
        else if (speed < -Mathf.Epsilon)
        {
            direction = -1;
        }

        // Rotation uses turnTime before it is eased, then each frame closes turnSpeed times delta
        // of the gap; with turnSpeed 10 and a 0.016 s frame that is 16 percent.
        turnTime = flight.flightEnable ? 1f : Mathf.Clamp(turnTime, 0, 1);
        tr.rotation = Quaternion.Euler(0, Mathf.Lerp(270f, 90f, turnTime), 0);

        if (RiderManager.instance.IsRidering)
        {
            RiderManager.instance.rider.transform.rotation = Quaternion.Euler(0, Mathf.Lerp(RiderControl.self.RightRotationAngle, RiderControl.self.LeftMaxRotationAngle, turnTime), 0);
        }

        turnTime = Mathf.Lerp(turnTime, direction == 1 ? 1 : 0, Time.deltaTime * turnSpeed);

        // updatePosition sets jumpFadeTime to 0.1. Subtracting the frame time first and then
        // setting it to -1 starts each requested jump exactly once.
        wantedJumpTime -= Time.deltaTime;
        jumpFadeTime -= Time.deltaTime;
        // Jump sounds, the double jump animation and smoke only play outside an attack; the second
        // jump also opens the secondJumpTime window.
        if (jumpFadeTime > 0)
        {
            jumpFadeTime = -1;
            if (attackStopTime < 0)
            {
                if (!secondJump)
                {
                    GameTools.PlayEff(
                    GetComponent<AudioSource>(), jumpSound
                    );
                }
                else
                {
                    secondJumpTime = secondJumpLastTime;
                    if (!RiderManager.instance.IsRidering)
                    {
                        animator.CrossFade(doubleJumpHash, 0.1f);
                    }
                    GameTools.PlayEff(
                        GetComponent<AudioSource>(), secondJumpSound
                    );
                    CastSmoke();
                }
            }
            isJumping = true;
            jumpTime = 0f;
            if (attackStopTime < 0 && !secondJump)
            {
                RideOrRoleJump(isJumping);
            }
            // Setting jumpTime to 0 and vertical speed to jumpForce gives updatePosition's jump
            // formula its starting point.
            moveSpeed.y = jumpForce;
            if (!RiderManager.instance.IsRidering)
            {
                animator.SetBool(groundedHash, false);
            }
        }

        // The second-jump window drives the Animator's SecondJumpTime parameter and the enlarged
        // collider.
        secondJumpTime -= Time.deltaTime;    //上升过程中，时间递减
        firstJumpTime -= Time.deltaTime;
        if (!RiderManager.instance.IsRidering)
        {
            animator.SetFloat(secondJumpTimeHash, secondJumpTime);
        }

        // During the second-jump window the collider grows toward height 3.6 and radius 1.8; it
        // shrinks back only after both this window and the attack window have expired.
        if (secondJumpTime > 0)
        {
            AdjustCollider(attackColliderRadius * 2, attackColliderRadius);
        }

        // The attack bool is true for the whole window, but attackEffect needs more than 0.1 s
        // left.
        hammerCD -= Time.deltaTime;
        attackStopTime -= Time.deltaTime;
        if (!RiderManager.instance.IsRidering)
        {
            animator.SetBool(attackHash, attackStopTime > 0);
        }
        // The shared AudioSource loops bearAttackSound while attacking, and the attack emitter
        // emits every frame.
        attackEffect.SetActive(attackStopTime > 0.1f);
        if (attackStopTime > 0)
        {
            if (manAttackSound != null)
            {
                if (GetComponent<AudioSource>().clip != bearAttackSound)
                {
                    GetComponent<AudioSource>().clip = bearAttackSound;
                }
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            attackEmitter.Emit();
        }
        else
        {
            // Only the attack clip is stopped here, so a push or other clip playing on the same
            // source is left alone.
            if (GetComponent<AudioSource>().isPlaying
            && GetComponent<AudioSource>().clip == bearAttackSound)
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().clip = null;
            }
        }
        if (secondJumpTime < 0 && attackStopTime < 0)
        {
            AdjustCollider(normalColliderHeight, normalColliderRadius);
        }



        // A first jump taken at a marked edge widens the collider to radius 1.5, until
        // AdjustCollider restores it.
        if (firstJump && isEdge)
        {
            playerCollider.radius = 1.5f;
        }

        // OnCollisionStay sets pushTime to 0.2 while blocked in front; with nonzero input this
        // loops pushSound and raises the push animation.
        pushTime -= Time.deltaTime;
        if (speed != 0 && pushTime > 0)
        {
            if (pushSound != null)
            {
                if (GetComponent<AudioSource>().clip != pushSound)
                {
                    GetComponent<AudioSource>().clip = pushSound;
                }
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            if (!RiderManager.instance.IsRidering)
            {
                animator.SetBool(pushHash, true);
            }
        }


        // The push loop stops as soon as input stops or contact has been gone for 0.2 s, but only
        // if the push clip is the one playing.
        if (speed == 0 || pushTime < 0)
        {
            if (GetComponent<AudioSource>().isPlaying
            && GetComponent<AudioSource>().clip == pushSound)
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().clip = null;
            }
            if (!RiderManager.instance.IsRidering)
            {
                animator.SetBool(pushHash, false);
            }
        }
    }

    /// <summary>
    /// Purchase and gift panels pause physics movement except in a test game, and a kinematic body
    /// skips the step entirely.
    /// </summary>
    private void FixedUpdate()
    {
        if (CameraControl.self != null 
        && !CameraControl.self.IsTestGame)
        {
            if (UIManager.instance.IsPanelActive("nut_pay_panel")
            || UIManager.instance.IsPanelActive("hongbaoPanel")
            || UIManager.instance.IsPanelActive(UIID.GiftBagPanel))
                return;
        }

        if (mRigidbody.isKinematic) return;
        if (beforeFixedUpdate != null)
        {
            beforeFixedUpdate();
        }

        updatePosition();
        if (afterFixedUpdate != null)
        {
            afterFixedUpdate();
        }
    }

    /// <summary>
    /// Monster triggers are hit while attacking and stomped while falling. Monster attack triggers
    /// hurt the player only outside the attack window, fall, invincibility and hammer use.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.MonsterTriggerIndex)
        {
            if (attackStopTime > 0)
            {
                other.transform.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver); //怪物被攻击
            }
            else if (isFall)
            {
                other.transform.SendMessage("OnStepHit", SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (other.gameObject.layer == Layer.MonsterAttackIndex)
        {
            if (attackStopTime > 0 || isFall || invincibleStopTime > 0)
            {
                return;
            }
            if (!isUseHammer)
                OnHurt();
        }
    }

    /// <summary>
    /// Entering a collision is handled exactly like staying in it, so grounding is known on the
    /// first contact frame.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        OnCollisionStay(col);
    }

    /// <summary>
    /// Leaving the recorded ground object drops grounding at once and restores normal gravity.
    /// </summary>
    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject == curGroundedObj)
        {
            isGrounded = false;
            gravity = normalGravity;
        }
    }

    /// <summary>
    /// Each contact is classified by distance from the feet (transform position) and from the head
    /// (position plus collider height). A contact more than a radius from both is a side hit, one
    /// within a radius of the feet is ground, and any other is a head hit. With radius 1.5, a
    /// contact 0.36 from the feet counts as ground.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        int layer = col.gameObject.layer;
        if (layer == Layer.coinIndex || layer == Layer.PropIndex)
        {
            return;
        }

        // reset marks a head contact with a static obstacle; combined with being grounded it kills
        // the player.
        bool reset = false;
        front = false;
        bool touchedGround = false;
        float radius = playerCollider.radius;
        foreach (ContactPoint hitInfo in col.contacts)
        {
            if (GetComponent<Collider>().gameObject != gameObject)
                continue;

            float downDis = (hitInfo.point - tr.position).magnitude;
            float upDis = (hitInfo.point - (tr.position + Vector3.up * currentColliderHeight)).magnitude;
            float flatDir = (hitInfo.point - tr.position).normalized.x;
            // Side contacts count as blocking only on the facing side, and front feeds both
            // pushTime and the jump branch of updatePosition.
            if (downDis > radius && upDis > radius)
            {
                if (flatDir != 0
                    && Mathf.Sign(flatDir) == direction)
                {
                    front = true;
                }
            }
            else if (downDis <= radius)
            {
                // While flying, ground contacts still update the normal and camera but do not
                // ground the player.
                if (!flight.flightEnable)
                {
                    touchedGround = true;
                    isGrounded = true;
                    isBounceFixed = false;
                    curGroundedObj = col.gameObject;
                }
                groundNormal = hitInfo.normal;
                CameraControl.self.OnGround(tr.position.y);
                col.transform.SendMessage("OnGrounded", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // A static or kinematic obstacle at the head is a crush; a dynamic one blocks like
                // a wall.
                if ((col.rigidbody == null || col.rigidbody.isKinematic) && layer == Layer.obstacleIndex)
                {
                    reset = true;
                }
                else if (layer == Layer.obstacleIndex)
                {
                    front = true;
                }
                // A head contact inside the collider's x span during a jump or flight stops upward
                // motion and sends OnHead to that collider with the contact point.
                if (isJumping || flight.flightEnable)
                {
                    if (hitInfo.point.x > playerCollider.bounds.min.x && hitInfo.point.x < playerCollider.bounds.max.x)
                    {


                        moveSpeed.y = 0;
                        RideOrRoleJump(isJumping);
                        col.collider.SendMessage("OnHead", hitInfo.point, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        // Blocking while moving, and not flying, keeps pushTime at 0.2.
        pushTime = front && !flight.flightEnable && speed != 0 ? 0.2f : pushTime;

        // If this object is the recorded ground but none of its contacts are under the feet any
        // more, grounding is dropped.
        if (!touchedGround && isGrounded && curGroundedObj == col.gameObject)
        {
            isGrounded = false;
            gravity = normalGravity;
        }

        if (isGrounded)
        {
            comboCount = 1;
        }

        if (isFall && isGrounded)
        {
            CastSmoke();
            GameTools.PlayEff(
            GetComponent<AudioSource>(), fallGroundSound
            );
            isFall = false;
        }

        // Standing on ground while a static obstacle presses on the head kills the player at once.
        if (isGrounded && reset)//临时解决大声
        {
            DirectDead();
        }

    }

    /// <summary>
    /// Casts the current capsule 1 unit downward. Hits on the platform layer return the player to
    /// the normal layer, background bodies are pushed, and every hit except self gets OnGrounded
    /// while falling or OnStand otherwise. Trigger colliders receive these messages too.
    /// </summary>
    private void CheckGrounded()
    {

        // Centers of the capsule's bottom and top spheres; with height 6, radius 1.5 and center y
        // 3 they sit 1.5 and 4.5 above the transform.
        Vector3 point0 = tr.position + playerCollider.center + Vector3.up * (-playerCollider.height * 0.5F + playerCollider.radius);
        Vector3 point1 = point0 + Vector3.up * (playerCollider.height - 2 * playerCollider.radius);
        RaycastHit[] hitArray = Physics.CapsuleCastAll(point0, point1, playerCollider.radius, Vector3.down,
            1f);
        if (hitArray.Length > 0)
        {
            for (int i = 0; i < hitArray.Length; ++i)
            {
                if (hitArray[i].transform != tr)
                {
                    if (!hitArray[i].collider.isTrigger)
                    {
                        if (hitArray[i].transform.gameObject.layer == Layer.platformIndex)
                        {
                            gameObject.layer = Layer.playerIndex;
                        }
                        if (hitArray[i].transform.gameObject.layer == Layer.backgroundIndex)
                        {
                            hitArray[i].rigidbody.AddForce(mRigidbody.velocity);
                        }
                    }
                    hitArray[i].transform.SendMessage(
                        isFall ? "OnGrounded" : "OnStand",
                        SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        //角色高度意志冲突
        Ray ray = new Ray(tr.position + Vector3.up, Vector3.down);
        RaycastHit hitInfo;
        float dis = 0f;
        // A ray from 1 unit above the feet measures height to whatever is below for the Height
        // parameter, and Y_Velocity is only fed while airborne more than 1 unit up.
        if (Physics.Raycast(ray, out hitInfo))
        {
            dis = hitInfo.distance;
            if (!RiderManager.instance.IsRidering)
            {
                animator.SetFloat(heightHash, dis);
            }
        }
        if (!isGrounded
        && dis > 1
        && !RiderManager.instance.IsRidering)
        {
            animator.SetFloat(yVelocityHash, moveSpeed.y);
        }
    }

    void CheckGroundPlatform()
    {
    }

    /// <summary>
    /// Casts the capsule 1 unit upward and pushes any background-layer body it meets with the
    /// player's velocity as a force.
    /// </summary>
    void CheckHead()
    {
        Vector3 point1 = transform.position + playerCollider.center + Vector3.up * (-playerCollider.height * 0.5F + playerCollider.radius);
        Vector3 point2 = point1 + Vector3.up * (playerCollider.height - 2 * playerCollider.radius);
        RaycastHit[] hitArray = Physics.CapsuleCastAll(point1, point2, playerCollider.radius, Vector3.up,
            1f);
        if (hitArray.Length > 0)
        {
            for (int i = 0; i < hitArray.Length; ++i)
            {
                if (hitArray[i].transform != tr)
                {
                    if (hitArray[i].transform.gameObject.layer == Layer.backgroundIndex)
                    {
                        hitArray[i].rigidbody.AddForce(mRigidbody.velocity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recording the parent's x here makes the first carry step measure zero movement.
    /// </summary>
    public void OnParent(Transform pt)
    {
        tr.parent = pt;
        parentPreX = pt.transform.position.x;
    }

    /// <summary>
    /// Starts a jump whose launch velocity is _derection times _force, taking over from any
    /// weightlessness bounce and re-arming both jumps. With _fixed, _derection.x must be nonzero
    /// and its sign becomes speed, for example -3 gives -1.
    /// </summary>
    public void OnBounce(float _force, Vector3 _derection, bool _fixed)
    {
        isBounceFixed = _fixed;
        Vector3 temSpeed = _derection * _force;

        // The bounce sound is skipped during a slide.
        if (slideStopTime == 0)
        {
            GameTools.PlayEff(
            GetComponent<AudioSource>(), throwSound
            );
        }
        firstJump = false;
        secondJump = false;
        isBounce = true;
        isJumping = true;
        isWeightlessnessBounce = false;
        gravity = normalGravity;
        jumpTime = 0;
        bounceSpeed = temSpeed;
        moveSpeed = temSpeed;
        if (attackStopTime < 0 && !flight.flightEnable)                 //播放角色/坐骑的跳跃动画
        {
            RideOrRoleJump(isJumping);
        }
        if (_fixed)
        {
            speed = Convert.ToInt32(_derection.x / Mathf.Abs(_derection.x));
        }
    }

    /// <summary>
    /// A plain upward bounce that keeps the player's own steering.
    /// </summary>
    public void OnBounce(float _force)
    {
        OnBounce(_force, Vector3.up, false);
    }

    void CastSmoke()
    {
        fallGroundEmitter.Emit(30);
    }

    /// <summary>
    /// Opens a magnet window from the config; ApplyMagnet runs it down each frame.
    /// </summary>
    public void MangetStart()
    {
        magnetTime = playerConfig.magnetLastTime;
    }

    /// <summary>
    /// While the window lasts, every collider within magnetRadius on magnetLayer receives OnMagnet
    /// each frame.
    /// </summary>
    private void ApplyMagnet()
    {
        magnetTime -= Time.deltaTime;
        if (magnetTime < 0)
        {
            return;
        }
        Collider[] items = (Physics.OverlapSphere(tr.position, playerConfig.magnetRadius, (int)playerConfig.magnetLayer));
        if (items.Length > 0)
        {
            for (var i = 0; i < items.Length; i++)
            {
                items[i].SendMessage("OnMagnet", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// A repeated attack while one is active only refreshes the window; a new one also cross-fades
    /// into the attack state.
    /// </summary>
    public void ApplyAttack()
    {
        if (attackStopTime > 0)
        {
            attackStopTime = attackFadeTime;
            return;
        }
        animator.CrossFade(attackHash, .2f);
        attackStopTime = attackFadeTime;
    }

    /// <summary>
    /// Blocked during the second-jump window, by the shared jump gate and by the hammer cooldown.
    /// Without nuts, endless bullets or the hammer, it opens the nut purchase panel instead of
    /// throwing. Otherwise it only starts the animation; HandleThrow creates the projectile.
    /// </summary>
    public void ApplyThrow()
    {
        if (secondJumpTime > 0
        || !isCanJumpOrThrow())
        {
            return;
        }
        if (isUseHammer && hammerCD > 0)
        {
            return;
        }
        // The offer shown depends on the FristBuybullet flag: unset shows the first bullet gift,
        // set shows the regular bullet gift, and each choice is logged.
        if (TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount <= 0 && !DataUtil.GetBool("Endlessbullet") && !isUseHammer)
        {
            UIManager.instance.ShowPanel("nut_pay_panel", 0, true);
            UIManager.instance.HidePanel("game_running", false);
            if (!DataUtil.GetBool("FristBuybullet"))
            {
                NutPayPanel.self.setPayID(ChargeID.FirstBulletGift);
                TSingleton<LogSender>.Instance.sendPageLog(
                    2,
                    "游戏运行界面",
                    "特价弹药",
                    "备注");
            }
            else
            {
                TSingleton<LogSender>.Instance.sendPageLog(
                    2,
                    "游戏运行界面",
                    "无限弹药",
                    "备注");
                NutPayPanel.self.setPayID(ChargeID.BulletGift);
            }
        }
        else
        {
            isInThrow = true;

            //手雷长链接动画
            if (isUseHammer)
            {
                animator.SetBool(hammerHash, true);
            }
            animator.SetTrigger(throwHash);
        }
    }

    /// <summary>
    /// Spends one nut unless the hammer is used, restarts the hammer cooldown and spawns the
    /// projectile in front of the facing side.
    /// </summary>
    public void HandleThrow()
    {
        hammerCD = hammerInterval;
        if (!isUseHammer)
        {
            TSingleton<TmpRecordMgr>.Instance.playerStat.NutCount--;
            TSingleton<TmpRecordMgr>.Instance.AddCostItem((int)UICurrencyType.Nut, 1);
        }
        PlayPanel.self.UpdateUI();
        animator.ResetTrigger(throwHash);

        // The spawn offset is mirrored by facing; throwShift (2,3,0) facing left spawns at
        // (-2,3,0) from the player.
        Vector3 shift = throwShift;
        shift.x *= direction;
        GameObject tbullet;
        if (isUseHammer && hammerPrefab != null)
        {
            tbullet = Instantiate(hammerPrefab, transform.position + shift, throwPrefab.transform.rotation);
        }
        else
        {
            tbullet = Instantiate(throwPrefab, transform.position + shift, throwPrefab.transform.rotation);
        }

        // Left-facing projectiles are turned 180 degrees about y so they face the way they fly.
        if (direction < 0)
        {
            tbullet.transform.eulerAngles += new Vector3(0, 180, 0);
        }
        if (isUseGun && gun != null && gun.activeSelf)
        {
            ParticleSystem particle = gun.GetComponentInChildren<ParticleSystem>();
            if (particle != null)
            {
                particle.Play(true);
            }
        }

        // Only non-kinematic projectiles get a launch velocity and the throw sound; it is
        // throwDirection times throwForce, mirrored in x like the offset.
        if (tbullet.GetComponent<Rigidbody>() != null
        && !tbullet.GetComponent<Rigidbody>().isKinematic)
        {
            Vector3 bulletVelocity = throwDirection * throwForce;
            bulletVelocity.x *= direction;
            tbullet.GetComponent<Rigidbody>().velocity = bulletVelocity;
            GameTools.PlayEff(
              GetComponent<AudioSource>(), throwSound
            );
        }
    }

    public void ApplyStep()
    {
        GameObject go = Instantiate(stepEffect, transform.position, Quaternion.identity);
        go.SetActive(true);
    }

    /// <summary>
    /// Repeated calls are ignored while flight is on. On foot the flight animation plays and the
    /// skin turns 90 degrees; when riding the flight object is raised instead. Both paths hide the
    /// throw and ride-attack buttons.
    /// </summary>
    public void FlightEnable()     //玩家上浮逻辑
    {
        if (flight.flightEnable)
        {
            return;
        }
        flight.flightEnable = true;
        if (!RiderManager.instance.IsRidering)       //上浮控制
        {
            animator.SetBool(flightHash, true);       //播放上浮动画 
            animator.CrossFade(flightNameHash, 0.1f);
            roleSkin.transform.eulerAngles += new Vector3(0, 90, 0);
        }
        else
        {
            flight.fligtObject.transform.localPosition = new Vector3(0, 12, 0);
        }


        PlayPanel.self.throwButton.SetActive(false);
        PlayPanel.self.BtnRideAttack.SetActive(false);
        RideFlight();
    }

    /// <summary>
    /// Reverses FlightEnable: the 90 degree skin turn is undone only when not riding, and the throw
    /// or ride-attack button returns to match the riding state.
    /// </summary>
    public void FlightOver()
    {
        if (!flight.flightEnable)
        {
            return;
        }
        flight.flightEnable = false;
        if (!RiderManager.instance.IsRidering)
        {
            animator.SetBool(flightHash, false);
            roleSkin.transform.eulerAngles -= new Vector3(0, 90, 0);
        }


        PlayPanel.self.throwButton.SetActive(!RiderManager.instance.IsRidering);
        PlayPanel.self.BtnRideAttack.SetActive(RiderManager.instance.IsRidering);
        PaoPao.SetActive(false);

    }

    /// <summary>
    /// Entering flight ends any jump so the jump animation stops.
    /// </summary>
    private void RideFlight()
    {
        WDebug.WLog("RideFlight");
        isJumping = false;
        RideOrRoleJump(isJumping);
        PaoPao.SetActive(true);             //坐骑飞行时，打开气泡  临时处理    
    }

    [Header("坐骑飞行泡泡")]
    public GameObject PaoPao;

    /// <summary>
    /// heal counts in UI hearts, so each point restores two half-units.
    /// </summary>
    public void OnHeal(int heal)
    {
        AddUIHP(heal);
    }

    public void PlayHitEffect(GameObject hitParitcle)
    {
        if (hitParitcle != null && hitPoint != null)
        {
            Instantiate(hitParitcle, hitPoint.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Every OnExplode variant ends in the GameObject overload, so explosions hurt the same way
    /// regardless of type.
    /// </summary>
    void OnExplode()
    {
        OnExplode((GameObject)null);
    }

    void OnExplode(ExplodeType et)
    {
        OnExplode((GameObject)null);
    }

    /// <summary>
    /// The hit effect plays even while invincible; only the damage is skipped.
    /// </summary>
    void OnExplode(GameObject hitParitcle)
    {
        PlayHitEffect(hitParitcle);

        if (invincibleStopTime > 0)
        {
            return;
        }

        OnHurt(); //角色伤害

    }

    /// <summary>
    /// Ignored when dead, after mission complete, while invincible or during a rightward slide.
    /// </summary>
    public void OnHurt(int dir = 0, bool isHalf = false)
    {
        WDebug.WLog("受到伤害");
        if (isXiongdaDead
        || GameState.state == eGameState.mission_complete
        || (invincibleStopTime > 0)
        || slideStopTime > 0)
        {
            return;
        }
        // Example: at 4 half-units a full hit leaves 2 and the UI shows 1; a half hit leaves 3,
        // which still shows 2.
        RealHP -= isHalf ? 1 : 2;
        if (RealHP > 0)
        {
            // A nonzero dir knocks the player back with a force-20 bounce along (0.3 times dir,
            // 1), faces it toward -dir and stops input speed.
            if (dir != 0)
            {
                Vector3 tmpSpeed = new Vector3(0.3f * dir, 1f, 0).normalized;
                OnBounce(20f, tmpSpeed, false);
                speed = 0;
                direction = -dir;
                isHurtBounce = true;
            }
            // Invincibility and injury start together, so injury flashing lasts the whole
            // invincibility time.
            invincibleStopTime = playerConfig.invincibleFadeTime;
            injureTime = invincibleStopTime;
            GameTools.PlayEff(
             GetComponent<AudioSource>(), bearHurtSound
            );
            // The random roll is 0 to 99, so hpRevertChance is a percentage, and the restore is
            // clamped by the RealHP setter.
            if (petHpRevert)
            {
                System.Random ran = new System.Random();
                int RandKey = ran.Next(0, 100);
                if (RandKey >= 0 && RandKey < hpRevertChance)
                {
                    RealHP += 2;
                }
            }
        }
        else
        {
            PlayerDead();
        }

        // The health UI is refreshed after every full hit and after a half hit that leaves an even
        // value, which includes death at 0; an odd result can show the same hearts as before.
        if (RealHP % 2 == 0 || !isHalf)
        {
            PlayPanel.self.UpdateBlood(true);
        }
    }

    /// <summary>
    /// Ignored after mission complete and when already dead, so a crush cannot kill twice.
    /// </summary>
    public void DirectDead()
    {
        WDebug.WLog("DirectDead");
        if(GameState.state == eGameState.mission_complete)      //如果撞上地形，但是游戏那会儿结束了，就显示庆祝动画
        {
            return ;
        }
        if (!isXiongdaDead)
        {
            setSuitVisible(true);
            PlayerDead();
            PlayPanel.self.UpdateBlood();
        }
    }

    /// <summary>
    /// Setting the game state to dead makes Update freeze the body and stop, while the collider is
    /// disabled so nothing else touches the player.
    /// </summary>
    public void PlayerDead()
    {
        WDebug.WLog("PlayerDead");
        isXiongdaDead = true;
        if (RiderManager.instance.IsRidering)
        {
            RiderControl.self.RetSetRiderMove();
        }
        roleSkin.SetActive(true);
        roleHead.SetActive(false);
        animator.SetFloat(slideTimeHash, slideStopTime = 0);
        animator.SetFloat(speedHash, Mathf.Abs(speed = 0));
        animator.SetTrigger(xiongdaDeadHash);
        animator.CrossFade(deadNameHash, 0.01f);
        mRigidbody.isKinematic = true;
        GetComponent<Collider>().enabled = false;
        GameTools.PlayEff(
            GetComponent<AudioSource>(), bearDeadSound
        );
        GameState.state = eGameState.dead;
    }

    /// <summary>
    /// On foot the player faces right, the win trigger fires and the skin is squared to yaw 90;
    /// when riding only speed and the sound change.
    /// </summary>
    public void GameComplete()
    {
        WDebug.WLog("GameComplete");
        speed = 0;
        if (!RiderManager.instance.IsRidering)
        {
            direction = 1;
        }
        if (!RiderManager.instance.IsRidering)
        {
            animator.SetFloat(slideTimeHash, Mathf.Abs(slideStopTime = 0));
            animator.SetTrigger(winHash);
            roleSkin.transform.rotation = Quaternion.Euler(0, 90, 0);
            roleSkin.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        GameTools.PlayEff(
            GetComponent<AudioSource>(), winSound
        );
    }

    /// <summary>
    /// Does nothing without a resurrect point. Otherwise it clears parenting and physics locks,
    /// moves the player there facing right, and gives 5 s of invincibility. It then refills health
    /// and returns the game to init.
    /// </summary>
    public void Resurrect()
    {
        WDebug.WLog("复活角色");
        WDebug.WLog(ResurrectPoint.tr == null);
        if (ResurrectPoint.tr != null)
        {
            WDebug.WLog(ResurrectPoint.tr.name);
            TutorialTrigger.RemoveAll();
            tr.parent = null;
            mRigidbody.isKinematic = false;
            GetComponent<Collider>().enabled = true;
            tr.position = ResurrectPoint.tr.position;
            tr.rotation = Quaternion.Euler(0, 90, 0);
            moveSpeed = Vector3.zero;
            speed = 0;
            slideStopTime = 0;
            invincibleStopTime = 5;
            if (animator != null
            && !RiderManager.instance.IsRidering)
            {
                animator.SetFloat(slideTimeHash, slideStopTime);
                animator.SetFloat(speedHash, Mathf.Abs(speed));
            }
            
            if (RiderManager.instance.IsRidering)
            {
                RiderControl.self.RetSetRiderMove();

            }
            // Health is refilled through GetRealMaxHp, so a pending OldHp is used and consumed
            // here.
            RealHP = GetRealMaxHp();
            isXiongdaDead = false;
            dontmove = false;
            // On foot the intro animation restarts. Ride 2 re-attaches the head to the ride
            // instead, and its delayed init calls OnInitOver.
            if (animator != null
            && !RiderManager.instance.IsRidering)
            {
                animator.SetTrigger(initHash);
            }
            else if(RiderManager.instance.curRide == 2)
            {
                SetRideParents();                   //机甲重生设置位置
            }
            else
            {
                animator.SetTrigger(initHash);
            }

            GameTools.PlayEff(
                GetComponent<AudioSource>(), resurrectSound
            );
            GameState.state = eGameState.init;
            CameraControl.self.adjustments.z = -30;
            ResurrectPoint.current.ResetObject();

            // The relive counter is only incremented while the free relive record equals 1.
            if (PlayerPrefs.GetInt(RecordID.IsFreeRelive) == 1)
            {
                TSingleton<TmpRecordMgr>.Instance.ReliveCount++;
            }

        }
    }

    /// <summary>
    /// The game switches to running here. gameStartOverEvent is raised once and then cleared, so
    /// its handlers run only for the first start after subscribing.
    /// </summary>
    public void OnInitOver()
    {
        GameState.state = eGameState.running;
        if (gameStartOverEvent != null)
        {
            gameStartOverEvent();
            gameStartOverEvent = null;
        }
        UIManager.instance.ShowPanel("game_running", 0, true);
        PlayPanel.self.initBtnEnable();
        InitBoss();
        CameraControl.self.adjustments.z = CameraControl.self.CamDistance;
    }

    private void InitBoss()
    {
        GameObject boss = GameObject.Find("Boss");
        if (boss != null)
        {
            boss.SetActive(true);
        }
    }

    /// <summary>
    /// Height moves 20 units and radius 10 units per second toward the target, and riding uses
    /// fixed targets 10 and 3.4 instead of the arguments. From height 6 toward 3.6 at 0.02 s steps
    /// takes 6 frames.
    /// </summary>
    private void AdjustCollider(float targetHeight, float targetRadius)
    {
        if (!RiderManager.instance.IsRidering)
        {
            currentColliderHeight = Mathf.MoveTowards(currentColliderHeight, targetHeight, 20 * Time.deltaTime);
            currentColliderRadius = Mathf.MoveTowards(currentColliderRadius, targetRadius, 10 * Time.deltaTime);
        }
        else
        {
            currentColliderHeight = Mathf.MoveTowards(currentColliderHeight, 10, 20 * Time.deltaTime);            //头的pivot点比较高
            currentColliderRadius = Mathf.MoveTowards(currentColliderRadius, 3.4f, 10 * Time.deltaTime);         //与RideAttackPool边缘有关
        }

        // The collider is only written when a value changed.
        if (playerCollider.radius == currentColliderRadius && playerCollider.height == currentColliderHeight)
        {
            return;
        }
        playerCollider.radius = currentColliderRadius;
        playerCollider.height = currentColliderHeight;
        // Keeping the center at half height keeps the capsule bottom at the transform origin,
        // which OnCollisionStay treats as the feet.
        Vector3 tmpVec = playerCollider.center;
        tmpVec.y = currentColliderHeight / 2;
        playerCollider.center = tmpVec;
    }

    /// <summary>
    /// Writes are clamped to 0 through GetRealMaxHp, so healing never exceeds the maximum and
    /// damage never goes negative.
    /// </summary>
    public int RealHP
    {
        get { return curHp; }
        set { curHp = Mathf.Clamp(value, 0, GetRealMaxHp()); }
    }

    /// <summary>
    /// Hearts are half-units divided by two, rounded up; 5 half-units show 3 hearts.
    /// </summary>
    public int UIHP
    {
        get { return Mathf.CeilToInt(((float)curHp) / 2); }
    }
    public int GetUIHP()
    {
        return Mathf.CeilToInt(((float)curHp) / 2);
    }

    /// <summary>
    /// val counts in hearts; adding 1 at 9 of 10 half-units clamps to 10.
    /// </summary>
    public void AddUIHP(int val)
    {
        curHp = Mathf.Clamp(curHp + 2 * val, 0, GetRealMaxHp());
    }

    /// <summary>
    /// Pet id 0 means no pet; ids index petFbx from 1, and levels 1 to 3 pick the matching prefab.
    /// The model is placed under petPosition with an identity local transform.
    /// </summary>
    public void LoadPet()
    {
        WDebug.WLog("加载宠物");
        if (Pet_Manager.GetCurPet() == 0)
            return;

        GameObject petModel = null;

        int curpet = Pet_Manager.GetCurPet();
        int level = Pet_Manager.GetPetLevel(curpet);

        if (level < 1)
            return;

        switch (level)
        {
            case 1:
                petModel = Instantiate(petFbx[curpet - 1].level1);
                break;
            case 2:
                petModel = Instantiate(petFbx[curpet - 1].level2);
                break;
            case 3:
                petModel = Instantiate(petFbx[curpet - 1].level3);
                break;
        }
        petModel.transform.parent = petPosition.transform;
        petModel.SetActive(true);
        petModel.transform.localRotation = new Quaternion(0, 0, 0, 1);
        petModel.transform.localScale = new Vector3(1, 1, 1);
        petModel.transform.localPosition = new Vector3(0, 0, 0);

    }

    /// <summary>
    /// Acts only when pet is set and follows petPosition in x and y at a fixed z of 3.
    /// </summary>
    public void petControl()
    {
        if (pet != null)
        {
            float xdis = petPosition.transform.position.x - pet.transform.position.x;
            float ydis = petPosition.transform.position.y - pet.transform.position.y;
            // Follow speed is distance divided by 0.4, truncated, with a floor of 22; at distance
            // 12 it moves 30 units per second.
            petSpeed = (int)(Mathf.Sqrt(xdis * xdis + ydis * ydis) / 0.4);

            if (petSpeed < 22)
                petSpeed = 22;

            pet.transform.position = Vector3.MoveTowards(pet.transform.position, new Vector3(petPosition.transform.position.x, petPosition.transform.position.y, 3), petSpeed * Time.deltaTime);

            // The pet turns toward the anchor's rotation only while the anchor is within 8 units
            // of the player in x.
            if (petPosition.transform.position.x > transform.position.x - 8 && petPosition.transform.position.x < transform.position.x + 8)
                pet.transform.rotation = Quaternion.Slerp(pet.transform.rotation, petPosition.transform.rotation, 5 * Time.deltaTime);
        }
    }

    /// <summary>
    /// The volume handler is added here and removed in OnDisable, so a disabled player no longer
    /// reacts to volume changes.
    /// </summary>
    void OnEnable()
    {
        GameRecordUtil.EffectEvent += OnEffectChange;
        GetComponent<AudioSource>().volume = GameRecordUtil.EffectVolumn;
    }

    void OnEffectChange(float volume)
    {
        GetComponent<AudioSource>().volume = volume;
    }

    void OnDisable()
    {
        GameRecordUtil.EffectEvent -= OnEffectChange;
    }

    public void PlayHammerAni()
    {
        animator.Play("ComeNew");
    }

    /// <summary>
    /// Remaining cooldown as a fraction of hammerInterval, clamped at 0; with an interval of 4 and
    /// 1 s left it returns 0.25.
    /// </summary>
    public float GetHammerCD()
    {
        float cd = hammerCD > 0 ? hammerCD : 0;
        return cd / hammerInterval;

    }

    /// <summary>
    /// 新手引导调整位置
    /// </summary>
    public void SetGuidePos()
    {
        // The tutorial places the player at a fixed height and marks it grounded, ending jumps and
        // any weightlessness bounce.
        transform.position = new Vector3(transform.position.x, 19.9f, transform.position.z);
        isJumping = false;
        isGrounded = true;

        isWeightlessnessBounce = false;
    }

    bool isInThrow;

    /// <summary>
    /// Writes here replace the speed that updatePosition applies on its next step.
    /// </summary>
    public Vector3 MoveSpeed
    {
        get { return moveSpeed; }
        set { moveSpeed = value; }
    }


    /// <summary>
    /// While set, updatePosition zeroes normal movement and drives the velocity from
    /// WeightlessnessBounceSpeed scaled by the curve.
    /// </summary>
    public bool isWeightlessnessBounce;
    Vector3 WeightlessnessBounceSpeed;
    Vector3 WeightlessnessBounceDrag;
    float WeightlessnessBounceFadeOutTime;

    AnimationCurve mWeightlessnessSpeedCurve;
    Vector3 weightlessnessEndPoit;
    float weightlessnessDis;

    /// <summary>
    /// Ignored if one is already active. The facing comes from the sign of pForce.x, and zero
    /// counts as left. Gravity is 0 until OnCloseWeightlessnessBounce or OnBounce restores it, and
    /// jumps and throws are blocked meanwhile.
    /// </summary>
    public void OnWeightlessnessBounce(Vector3 pForce, AnimationCurve pCurve, Vector3 desPoint, float pDis)
    {

        if (isWeightlessnessBounce)
        {
            WDebug.WLog("player is onbounce already");
            return;
        }

        if (pForce.x > 0)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }

        firstJump = false;
        secondJump = false;
        isBounce = false;
        isJumping = false;
        isWeightlessnessBounce = true;
        jumpTime = 0;
        WeightlessnessBounceSpeed = pForce;
        mWeightlessnessSpeedCurve = pCurve;
        weightlessnessEndPoit = desPoint;
        weightlessnessDis = pDis;
        gravity = 0;
        if (attackStopTime < 0 && !flight.flightEnable)//播放角色/坐骑的跳跃动画
        {
            WDebug.WLog("新加的状态失重受力量 设置人物跳跃动画");
            RideOrRoleJump(true);
        }
    }

    /// <summary>
    /// Only acts when a weightlessness bounce is active; it restores gravity and ends the jump
    /// animation outside attacks and flight.
    /// </summary>
    public void OnCloseWeightlessnessBounce()
    {
        if (!isWeightlessnessBounce)
            return;
        WDebug.WLog("OnCloseWeightlessnessBounce");
        gravity = normalGravity;
        isWeightlessnessBounce = false;

        if (attackStopTime < 0 && !flight.flightEnable)//播放角色/坐骑的跳跃动画
        {
            RideOrRoleJump(false);
        }

    }

    /// <summary>
    /// True:Slow down False：Quicken
    /// </summary>
    public bool MoveSpeedRestrict()
    {
        // True when both components fit within force and jumpForce; a fast fall uses it to decide
        // whether a stopped body may be given moveSpeed directly.
        if (Mathf.Abs(moveSpeed.x) <= force && Mathf.Abs(moveSpeed.y) <= jumpForce)
            return true;

        return false;
    }

    /// <summary>
    /// Horizontal inset of the inner probe rays from the body's side.
    /// </summary>
    public float edgeDelta = 1;
    public bool isEdge;

    /// <summary>
    /// Only runs while grounded; otherwise isEdge keeps its value until updatePosition clears it on
    /// a non-rising step.
    /// </summary>
    public void CheckEdge()
    {
        if (!isGrounded)
            return;

        isEdge = false;                                         //角色处于边缘临界点，所以做个标记

        // 起始射线向角色后方偏移 避免垂直射线判定错误
        Vector3 startPos = tr.transform.position + new Vector3(-normalColliderRadius, normalColliderHeight + 1, 0);
        // Upward rays start above the normal collider top and ignore the player layer mask; the
        // first finds the distance to a headOnlyStone box above one side of the body.
        Ray ray = new Ray(startPos, Vector3.up);
        RaycastHit hitInfo;
        float dis = 0;
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, ~Layer.player))
        {
            Box tmpBox = hitInfo.collider.gameObject.GetComponent<Box>();
            if (tmpBox != null)
            {
                if (tmpBox.type == BoxType.headOnlyStone)                          //目标拥有的脚本存在，并且是否为顶无法站立地形
                {
                    dis = hitInfo.distance;
                }
            }
        }

        if (dis != 0)
        {
            //悬空
            startPos = tr.transform.position + new Vector3(-normalColliderRadius + edgeDelta, normalColliderHeight + 2, 0);
            ray = new Ray(startPos, Vector3.up);
            // When neither the inner probe nor the far-side probe finds anything within that
            // distance, isEdge is set and the front side is not checked.
            if (!Physics.Raycast(ray, out hitInfo, dis, ~Layer.player))          //角色下方是否为空
            {
                startPos = tr.transform.position + new Vector3(normalColliderRadius + 1, normalColliderHeight + 2, 0);
                ray = new Ray(startPos, Vector3.up);
                if (!Physics.Raycast(ray, out hitInfo, dis, ~Layer.player))     //角色下方是否为空
                {
                    isEdge = true;
                    return;
                }
            }
        }

        //判断正常立地地形
        dis = 0;
        // The same test is repeated with the sides swapped: a headOnlyStone above the front, then
        // probes inset from the front and past the rear.
        startPos = tr.transform.position + new Vector3(normalColliderRadius, normalColliderHeight + 1, 0);
        ray = new Ray(startPos, Vector3.up);
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, ~Layer.player))
        {
            Box tmpBox = hitInfo.collider.gameObject.GetComponent<Box>();
            if (tmpBox != null)
            {
                if (tmpBox.type == BoxType.headOnlyStone)                          //目标拥有的脚本存在，并且是否为顶无法站立地形
                {
                    dis = hitInfo.distance;
                }
            }
        }

        if (dis != 0)
        {
            //悬空
            startPos = tr.transform.position + new Vector3(normalColliderRadius - edgeDelta, normalColliderHeight + 2, 0);
            ray = new Ray(startPos, Vector3.up);
            if (!Physics.Raycast(ray, out hitInfo, dis, ~Layer.player))          //角色下方是否为空
            {
                startPos = tr.transform.position + new Vector3(-normalColliderRadius - 1, normalColliderHeight + 2, 0);
                ray = new Ray(startPos, Vector3.up);
                if (!Physics.Raycast(ray, out hitInfo, dis, ~Layer.player))     //角色下方是否为空
                {
                    isEdge = true;
                }
            }
        }
    }


    /// <summary>
    /// 坐骑技能 蒸汽:舔人工舌头 机甲:发射蒸汽子弹
    /// </summary>
    public AdsorbentAttack tongueGo;
    public Transform adsorbedDes;
    [HideInInspector]
    public bool isTongueAttack;
    public GameObject MechPrefab;
    public Vector3 MechDirection;

    /// <summary>
    /// Ride 1 starts the tongue only while standing still and not already attacking; any other ride
    /// fires a mech projectile on every call.
    /// </summary>
    public void DoLickingTongue()
    {
        if (RiderManager.instance.curRide == 1)              //舔人技能
        {
            if (!isTongueAttack && speed == 0)
            {
                AdsorbentAttack.IsCheck = false;
                isTongueAttack = true;
                tongueGo.Init();
                RiderControl.self.SetRiderAttack();
            }
        }
        else //机甲技能
        {
            MechRideAttack();                              //机甲射击子弹
        }
    }

    public void BackToNormalAni()
    {
        RiderControl.self.RetSetRiderAttack();
    }

    /// <summary>
    /// Extra velocity added while riding and pushing on the ground.
    /// </summary>
    public Vector3 riderSpeed = new Vector3(1, 0, 0);

    /// <summary>
    /// 摆出坐骑的姿势
    /// </summary>
    void SetRoleRide()
    {
        // Only ride 1 sets the riding pose and keeps the tongue target anchored at the ride's
        // tongue point.
        if (RideDataManager.instance.CurRideID == 1)
        {
            animator.SetBool(roleRiderHash, true);
            adsorbedDes.SetParent(RiderControl.self.tonguePoint);
            adsorbedDes.localPosition = Vector3.zero;
        }
    }


    /// <summary>
    /// Runs every physics step while not riding, returning the skin and tongue anchor to the
    /// player.
    /// </summary>
    void ResetRoleRide()
    {
        animator.SetBool(roleRiderHash, false);
        roleSkin.transform.SetParent(transform);
        adsorbedDes.SetParent(transform);
    }

    /// <summary>
    /// 母节点挂载到角色上
    /// </summary>
    public void SetRideParents()
    {
        // Does nothing when not riding. Ride 1 seats the skin at a per-role offset, and XiongDa
        // keeps its local position. Other rides hide the skin, attach the head, and call
        // OnInitOver after 1.5 s.
        if(!RiderManager.instance.IsRidering)       //结束游戏，游戏状态还是FINSH所以会触发此逻辑
        {
            return;
        }
        animator.SetBool(roleRiderHash, true);
        if (RideDataManager.instance.CurRideID == 1)
        {
            //蒸汽机
            roleSkin.transform.SetParent(RiderControl.self.movePoint);
            if (GameRecordUtil.GetInt(RecordID.RoleID) == (int)HeroKind.GuangTou || GameRecordUtil.GetInt(RecordID.RoleID) == (int)HeroKind.GTQ_TZB)
            {
                roleSkin.transform.localPosition = new Vector3(-1.69f, -0.02f, -0.6f);
            }
            else if (GameRecordUtil.GetInt(RecordID.RoleID) != (int)HeroKind.XiongDa)
            {
                roleSkin.transform.localPosition = new Vector3(-1.5f, 0, 0);
            }
        }
        else
        {
            //机甲
            roleSkin.SetActive(false);
            roleHead.transform.SetParent(RiderControl.self.movePoint);
            roleHead.SetActive(true);
            StartCoroutine(DelayInit());
        }

    }

    /// <summary>
    /// 角色根据自身移动速度控制坐骑移动速度
    /// </summary>
    void RideMove()
    {
        // The ride walks only while there is input and no jump.
        if (speed != 0 && !isJumping)
        {
            RiderControl.self.SetRiderMove();
        }
        else
        {
            RiderControl.self.RetSetRiderMove();
        }
    }

    /// <summary>
    /// The same jump flag goes to the Animator on foot and to RiderControl when riding.
    /// </summary>
    void RideOrRoleJump(bool isJump)
    {
        if (!RiderManager.instance.IsRidering)
        {
            //角色跳跃动画
            animator.SetBool(jumpHash, isJump);
        }
        else
        {
            if (isJump)
                RiderControl.self.SetRiderJump();
            else
                RiderControl.self.ResetRiderJump();
        }
    }

    /// <summary>
    /// MechDirection is both the spawn offset and the launch direction, mirrored by facing;
    /// (1,0.2,0) facing left with throwForce 50 launches at (-50,10,0).
    /// </summary>
    void MechRideAttack()
    {
        Vector3 shift = MechDirection;
        shift.x *= direction;
        GameObject tbullet = Instantiate(MechPrefab, transform.position + shift, MechPrefab.transform.rotation);

        if (direction < 0)
        {
            tbullet.transform.eulerAngles += new Vector3(0, 180, 0);
        }

        if (null != tbullet.GetComponent<Rigidbody>()
        && !tbullet.GetComponent<Rigidbody>().isKinematic)
        {
            Vector3 bulletVelocity = MechDirection * throwForce;
            bulletVelocity.x *= direction;
            tbullet.GetComponent<Rigidbody>().velocity = bulletVelocity;

            GameTools.PlayEff(
                GetComponent<AudioSource>(), throwSound
            );
        }
    }


    /// <summary>
    /// The 1.5 s delay gives the ride time before OnInitOver starts the game.
    /// </summary>
    IEnumerator DelayInit()
    {
        yield return new WaitForSeconds(1.5f);
        OnInitOver();
    }

    /// <summary>
    /// Called at the start of Awake, so the AnimatorHash component exists before anything else on
    /// the object runs.
    /// </summary>
    void AddAnimatorHash()
    {
        gameObject.AddComponent<AnimatorHash>();
    }
}
