/// <summary>
/// 界面名（即tempprefab下的预制体名）
/// </summary>
public static class UIID
{
    /// <summary>
    /// Each value spells its constant's name exactly.
    /// </summary>
    public const string HintPanel = "HintPanel";
    public const string CurrShopPanel = "CurrShopPanel";
    public const string PetPanel_W = "PetPanel_W";
    public const string Role_Panel = "Role_Panel";
    public const string PublicMenuPanel = "PublicMenuPanel";
    public const string GiftBagPanel = "GiftBagPanel";
}
