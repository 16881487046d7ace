/// <summary>
/// Data row for one gift bag: name, price text, description and charge ID.
/// </summary>
public class GiftConfig
{
    public int id;
    public string name;
    public string price;
    public string giftdesc;
    public int payId;
}
