/*
 * Lets an object be pulled in by the suction attack. It registers itself with AdsorbentAttack
 * while enabled, and Adsorbed starts a timed pull that LateUpdate carries out. Type-specific hooks
 * freeze a Monster at the start and hide it at the end; the Boss type has no hooks.
 */
using UnityEngine;
using ZPStudio;

public class AdsorbedItem : MonoBehaviour
{
    #region 面板对象的定义

    #endregion

    #region 常量定义

    #endregion

    #region 变量定义

    #endregion
    #region 数据和逻辑变量
    /// <summary>
    /// Chooses the hooks. It is read in Awake to fetch the Monster component, so it must be Monster
    /// before then for the Monster hooks to work.
    /// </summary>
    public AdsorbedItemType mType = AdsorbedItemType.Monster;
    //蹦线的
    private bool isAdsorbed = false;
    private float adsorbedAniDuration;
    private float adsorbedTimer = 0;
    /// <summary>
    /// The x distance to the destination, taken when the pull starts and covered evenly over the
    /// duration.
    /// </summary>
    private float adsorbedXOffset;
    private Transform desPointTrans;
    [HideInInspector]
    public float adsorbedOffset_X = 1f;
    [HideInInspector]

    public float adsorbedOffset_Y = 1f;
    private float delayTime = 0;
    /// <summary>
    /// Set only for the Monster type, and the Monster hooks rely on it.
    /// </summary>
    private Monster mMonster = null;

    #endregion

    #region 初始化系统函数
    public void Awake()
    {
        InitItemByType(mType);
        CalculateTriggerRange();
    }
    public void OnEnable()
    {
        AdsorbentAttack.AddAdsorbedItem(this);
    }
    public void OnDisable()
    {
        AdsorbentAttack.RemoveAdsorbedItem(this);
    }
    #endregion

    #region 对象的初始化处理
    private void InitItemByType(AdsorbedItemType pType)
    {
        switch (pType)
        {
            case AdsorbedItemType.Boss:
                break;
            case AdsorbedItemType.Monster:
                mMonster = this.GetComponent<Monster>();
                break;
            default:
                break;
        }

    }
    private void InitAdsoredByType(AdsorbedItemType pType)
    {
        switch (pType)
        {
            case AdsorbedItemType.Boss:
                break;
            case AdsorbedItemType.Monster:
                mMonster.InitAdsored();
                break;
            default:
                break;
        }
    }
    private void FinishAniLogicByType(AdsorbedItemType pType)
    {
        switch (pType)
        {
            case AdsorbedItemType.Boss:
                break;
            case AdsorbedItemType.Monster:
                mMonster.FinishAdsorbed();
                break;
            default:
                break;
        }
    }
    #endregion

    #region 蹦线系统
    //蹦线命令
    public void Adsorbed(Transform desPoint, float aniDuration, float pDelayTime = 0.1f, float pDistance = 0)
    {
        // Freezes the object through its type hook before any pull state is set.
        InitAdsoredByType(mType);
        adsorbedAniDuration = aniDuration;
        desPointTrans = desPoint;
        adsorbedTimer = 0;
        isAdsorbed = true;
        delayTime = pDelayTime;
        WDebug.WLog("DelayTime---:" + delayTime + " adsorbedAniDuration---: " + adsorbedAniDuration);
        adsorbedXOffset = desPointTrans.position.x - this.transform.position.x;
    }
    /// <summary>
    /// Skips the first LateUpdate after a pull command, so the delay starts counting a frame later.
    /// </summary>
    int framCount = -1;
    public void LateUpdate()
    {
        if (isAdsorbed)
        {
            if (framCount < 0)
            {
                framCount++;
                return;
            }
            adsorbedTimer += Time.deltaTime;
            
            if(adsorbedTimer < delayTime)
            {
                return;
            }
            // x moves adsorbedXOffset * deltaTime / duration each frame: an offset of 4 over 0.5 s
            // at 0.02 s frames moves 0.16 per frame and covers 4 in 25 frames. y closes the same
            // fraction of the gap to the parent of the player's adsorbedDes, recomputed each frame
            // so the pull follows the player.
            if (adsorbedTimer < adsorbedAniDuration + delayTime)
            {
                this.transform.position = new Vector3(this.transform.position.x + adsorbedXOffset * (Time.deltaTime / (adsorbedAniDuration)), this.transform.position.y + (PlayerControl.self.adsorbedDes.parent.position.y - this.transform.position.y) * (Time.deltaTime / adsorbedAniDuration), this.transform.position.z);
                this.transform.localScale = new Vector3(Mathf.Lerp(1, 0, (adsorbedTimer - delayTime) / adsorbedAniDuration), Mathf.Lerp(1, 0, (adsorbedTimer - delayTime) / adsorbedAniDuration), Mathf.Lerp(1, 0, (adsorbedTimer - delayTime) / adsorbedAniDuration));
            }
            else
            {
                // Resets the frame skip for the next pull, then runs the end-of-pull hook.
                isAdsorbed = false;
                framCount = -1;
                FinishAniLogicByType(mType);
            }
        }
    }

    #endregion


    #region 轨道系统

    #endregion

    #region 寻路系统
    /// <summary>
    /// 计算物体的自带属性，然后根据自身的碰撞盒的体积计算出合适的体积缩放盒子
    /// </summary>
    public void CalculateTriggerRange()
    {
        // Unity's capsule direction is 0 for X, 1 for Y and 2 for Z. For example, a Y capsule with
        // height 2 and radius 0.5 gives Y 2 and X 0.5.
        Collider collider = this.GetComponent<Collider>();
        if (collider != null && collider is CapsuleCollider)
        {
            CapsuleCollider capsule = collider as CapsuleCollider;

            switch (capsule.direction)
            {
                case 0:
                    adsorbedOffset_X = adsorbedOffset_Y = capsule.radius;
                    break;
                case 1:
                    adsorbedOffset_Y = capsule.height;
                    adsorbedOffset_X = capsule.radius;
                    break;
                case 2:
                    adsorbedOffset_X = capsule.height / 2;
                    adsorbedOffset_Y = capsule.radius * 2;
                    break;
                default:
                    break;
            }
        }
    }
    #endregion

}
