/// <summary>
/// Pet placement slots: 左边 is 0, 右边 is 1 and 中间 is 2.
/// </summary>
public enum PetLocalPos
{
    左边,
    右边,
    中间,
}
