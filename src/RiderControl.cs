/*
 * Drives the rider's Animator through paired calls that set a bool parameter to true and then back
 * to false, and exposes itself through the static self reference assigned in Awake. Move and jump
 * pick their parameter from RiderManager.instance.curRide: the value 1 uses the rider hashes and
 * any other value uses the Mech hashes, so RiderManager must already be awake.
 */
using UnityEngine;

public class RiderControl : MonoBehaviour {
    //单例模式
    public static RiderControl self;
    public Animator riderAnimator;
    [Header("人物跟随坐骑点")]
    public Transform movePoint;

    [Header("舌头骨骼点")]
    public Transform tonguePoint;
    //设置摇杆参数相关
    public float RightRotationAngle = 235;          //右边能旋转的最大角度
    public float LeftMaxRotationAngle = 125;        //左边能旋转的最大角度

    void Awake () {

        self = this;
        // Replaces any Animator assigned in the Inspector with the one on this same GameObject.
        riderAnimator = transform.GetComponent<Animator>();
	}

    /// <summary>
    /// 设置骑士攻击
    /// </summary>
    public void SetRiderAttack()
    {
        riderAnimator.SetBool(AnimatorHash.riderAttackHash, true);
    }

    public void RetSetRiderAttack()
    {
        riderAnimator.SetBool(AnimatorHash.riderAttackHash, false);
    }
    /// <summary>
    /// 设置主角跑动
    /// </summary>
    public void SetRiderMove()
    {
        // With curRide 2 this sets MechMoveHash rather than riderMoveHash, and RetSetRiderMove
        // must see the same curRide to clear the same parameter.
        riderAnimator.SetBool(((RiderManager.instance.curRide == 1)? AnimatorHash.riderMoveHash: AnimatorHash.MechMoveHash), true);
    }
    public void RetSetRiderMove()
    {
        riderAnimator.SetBool(((RiderManager.instance.curRide == 1) ? AnimatorHash.riderMoveHash : AnimatorHash.MechMoveHash), false);
    }

    /// <summary>
    /// 人物跳跃
    /// </summary>
    public void SetRiderJump()
    {
       
        riderAnimator.SetBool((RiderManager.instance.curRide == 1)? AnimatorHash.riderJumpHash: AnimatorHash.MechJumpHash, true);
    }

    public void ResetRiderJump()
    {
     
        riderAnimator.SetBool(((RiderManager.instance.curRide == 1) ? AnimatorHash.riderJumpHash : AnimatorHash.MechJumpHash), false);
    }
    /// <summary>
    /// 快速下骑骑乘的坐骑
    /// </summary>
    public void SetRideCome()
    {
        riderAnimator.SetBool(AnimatorHash.riderComeHash, true);
    }
    /// <summary>
    /// 快速下骑骑乘的坐骑
    /// </summary>
    public void ReSetRideCome()
    {
        riderAnimator.SetBool(AnimatorHash.riderComeHash, false);
    }

    public AnimatorStateInfo GetCurrState()
    {

        // Reads layer 0 only, the base layer.
        return riderAnimator.GetCurrentAnimatorStateInfo(0);

    }
}
