/*
 * Fills one report entry's text and icon for three cases: a fixed message, a capacity increase
 * with the capacity icons, or a finished build looked up by key and shown as name and count.
 */
using UnityEngine;

public class ReportItem : UIBase
{
    public void InitItem()
    {
        SetText("Text", "请铭记“14156”");
    }

    public void InitItem(CapacityReportInfo capacityReportInfo)
    {
        SetText("Text", "增加产能：\n" + capacityReportInfo.changeNum);
        UGUITool.SetImageSprite(GetImage("Icon"), ShowManager.icon_capacity1, ShowManager.icon_capacity2, false);
    }

    public void InitItem(BuildReportInfo buildReportInfo)
    {
        var data = DataGenerateManager<BuildDataGenerate>.GetData(buildReportInfo.Key);
        SetText("Text", "完成生产线：\n" + data.m_Name + " X " + buildReportInfo.Num);
        UGUITool.SetImageSprite(GetImage("Icon"), data.m_Icon, false);
    }
}
