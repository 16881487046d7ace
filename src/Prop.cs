/// <summary>
/// 角色身上的道具
/// </summary>
[System.Serializable]
public class Prop
{
}
