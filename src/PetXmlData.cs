/// <summary>
/// 宠物配置（按宠物与等级）
/// </summary>
public class PetXmlData
{
    public int petId;
    public int level;
    public string name;
    /// <summary>
    /// Prefab name under Resources prefab/pet/, loaded by PetControl and MissionPanel.
    /// </summary>
    public string model;
    public string ani;
    public string petSay;
    public string skill;
    public float skillValue;
    public int needApple;
    public int needExp;
}
