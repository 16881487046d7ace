/// <summary>
/// Pet-system callback kinds; None comes last at 4, so a field left unassigned holds 购买, not None.
/// </summary>
public enum CallBackType
{
    购买,
    升级,
    一键满级,
    宠物礼包,
    None,
}
