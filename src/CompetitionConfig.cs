/// <summary>
/// Serializable settings for one competition; free-item fields default to empty strings rather than
/// null.
/// </summary>
[System.Serializable]
public class CompetitionConfig
{
    public int competition_id;

    public string buystar_payid;

    public string   freeitem_ids        = "";

    public string   freeitem_needNums   = "";

}
