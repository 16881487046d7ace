using UnityEngine;

public class AnimatorHash : MonoBehaviour {

    public static int KLLoogWalk;
    public static int KLLoogVertigo;
    public static int KLFlyBack;
    public static int KLFlyWeight;
    public static int riderAttackHash;
    public static int riderMoveHash;
    public static int riderJumpHash;
    public static int riderComeHash;
    public static int MeacMoveHash;
    public static int MeacJumpHash;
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
        KLFlyBack = Animator.StringToHash("IsComeBack");
        KLFlyWeight = Animator.StringToHash("IsWeightFly");
        riderAttackHash = Animator.StringToHash("riderAttack");
        riderMoveHash = Animator.StringToHash("riderIsMove");
        riderJumpHash = Animator.StringToHash("riderIsJump");
        riderComeHash = Animator.StringToHash("IsCome");
        KLLoogWalk = Animator.StringToHash("IsLongWalk");
        KLLoogVertigo = Animator.StringToHash("IsVertigo");
        MeacMoveHash = Animator.StringToHash("IsMechMove");
        MeacJumpHash = Animator.StringToHash("IsMechJump");
        UIklCome = Animator.StringToHash("IsUIRideCome");
        UIMechCome = Animator.StringToHash("IsUIMechCome");
        UIMechShow = Animator.StringToHash("IsUIMechShow");
    }
}
