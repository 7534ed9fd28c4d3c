/*
 * Shows one row for a city type: the type name with its level, how many cities of that type are
 * held against the threshold in data.m_key, and a text for that type's bonus. The highlight frame
 * is enabled only once the held count reaches the threshold.
 */
using UnityEngine;
public class CityItem : UIBase
{
    CityEffectDataGenerate data;
    CityType cityType;
    int level;

    public void InitItem(CityEffectDataGenerate l_data,CityType l_cityType,int l_level)
    {
        this.level = l_level;
        this.data = l_data;
        this.cityType = l_cityType;
        UpdateUI();
    }

    public void UpdateUI()
    {
        SetText("txt_Name", CityManager.GetCityTypeName(this.cityType) + "  <color=#CE6730FF>Lv" +level+"</color>");
        int num = CityManager.Instance.GetCityNum(cityType);
        SetText("txt_Class", num + "/" + this.data.m_key);
        SetText("txt_Description", GetCityEffect(this.data,this.cityType));
        UGUITool.SetImageSprite(GetImage("Img_CityType"), ShowManager.icon_continent + this.cityType);
        // m_key is parsed as an integer threshold, and int.Parse throws on non-numeric text. A
        // count of 3 with m_key "3" enables the frame; a count of 2 does not.
        GetImage("Frame").enabled = num >= int.Parse(this.data.m_key);
    }
    /// <summary>
    /// Only the field for the given type is used, multiplied by 100 for display, so 0.15 becomes
    /// +15. Oceania's bonus is shown with a minus sign, and any other type returns an empty string.
    /// </summary>
    public string GetCityEffect(CityEffectDataGenerate data,CityType cityType)
    {
        string effect = "";
        switch (cityType)
        {
            case CityType.Europe:
                effect += "生产线库存上限<color=#CE6730FF>+" + data.m_Europe * 100+ "%</color>";
                break;
            case CityType.Africa:
                effect += "生产投入产能上限<color=#CE6730FF>+" + data.m_Africa * 100 + "%</color>";
                break;
            case CityType.America:
                effect += "建造效率<color=#CE6730FF>+" + data.m_America * 100 + "%</color>";
                break;
            case CityType.Asian:
                effect += "产能增速<color=#CE6730FF>+" + data.m_Asian * 100 + "%</color>";
                break;
            case CityType.Oceania:
                effect += "刷新消耗<color=#CE6730FF>-" + data.m_Oceania * 100 + "%</color>";
                break;
        }
        return effect;
    }
}
