/*
 * Converts Animator parameter names to integer ids once in Awake and stores them in static fields.
 * Other scripts, such as the dinosaur controller, then call SetBool with an id instead of a
 * string. Until some instance's Awake has run, every field holds 0.
 */
using UnityEngine;

public class AnimatorHash : MonoBehaviour {

    public static int KLLongWalk;
    public static int KLVertigo;
    public static int KLFlyBack;
    public static int KLFlyWeight;
    public static int riderAttackHash;
    public static int riderMoveHash;
    public static int riderJumpHash;
    public static int riderComeHash;
    public static int MechMoveHash;
    public static int MechJumpHash;
    public static int UIklCome;
    public static int UIMechCome;
    public static int UIMechShow;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// 初始化动画状态表
    /// </summary>
    private void Init()
    {
        // Each id is a hash of the exact parameter name, so renaming a parameter in the Animator
        // means changing the matching string here too.
        KLFlyBack = Animator.StringToHash("IsComeBack");
        KLFlyWeight = Animator.StringToHash("IsWeightFly");
        riderAttackHash = Animator.StringToHash("riderAttack");
        riderMoveHash = Animator.StringToHash("riderIsMove");
        riderJumpHash = Animator.StringToHash("riderIsJump");
        riderComeHash = Animator.StringToHash("IsCome");
        KLLongWalk = Animator.StringToHash("IsLongWalk");
        KLVertigo = Animator.StringToHash("IsVertigo");
        MechMoveHash = Animator.StringToHash("IsMechMove");
        MechJumpHash = Animator.StringToHash("IsMechJump");
        UIklCome = Animator.StringToHash("IsUIRideCome");
        UIMechCome = Animator.StringToHash("IsUIMechCome");
        UIMechShow = Animator.StringToHash("IsUIMechShow");
    }
}
