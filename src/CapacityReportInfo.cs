/// <summary>
/// Report entry that adds the amount by which capacity changed to the shared report times and
/// worker.
/// </summary>
public class CapacityReportInfo:BaseReportInfo
{
    public ScienceNum changeNum;

    public ScienceNum ChangeNum
    {
        get { return changeNum; }
        set { changeNum = value; }
    }
}
