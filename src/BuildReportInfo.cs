/// <summary>
/// Report entry for a building that adds the building's key and a count to the shared report times
/// and worker amount.
/// </summary>
public class BuildReportInfo:BaseReportInfo
{
    public string key;
    public int num;

  
    public string Key
    {
        get { return key; }
        set { key = value; }
    }

    public int Num
    {
        get { return num; }
        set { num = value; }
    }
}
