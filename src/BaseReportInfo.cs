/// <summary>
/// Shared report record with start, end and report times as ints and a ScienceNum worker amount.
/// BuildReportInfo and CapacityReportInfo extend it, and every property passes straight through to
/// its public field.
/// </summary>
public class BaseReportInfo
{
    public int startTime;
    public int endTime;
    public int reportTime;
    public ScienceNum worker;

    public int StartTime
    {
        get { return startTime; }
        set { startTime = value; }
    }

    public int EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }

    public int ReportTime
    {
        get { return reportTime; }
        set { reportTime = value; }
    }

    public ScienceNum Worker
    {
        get { return worker; }
        set { worker = value; }
    }
}
