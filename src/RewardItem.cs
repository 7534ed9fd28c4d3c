/*
 * Shows one city reward as an icon and a text chosen by the reward's type, and plays a sound for
 * that type when its content button is clicked. OnSelect shows the Select marker, and each
 * UpdateUI hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 奖励条目
/// </summary>

public class RewardItem : UIBase
{
    /// <summary>
    /// Set by InitItem; UpdateUI and the click handler both read its data type.
    /// </summary>
    public CityReward cityReward;

    public void InitItem(CityReward l_cityReward)
    {
        cityReward = l_cityReward;
        UpdateUI();
    
        // Old listeners are removed first, so reinitializing the same item does not register the
        // click twice.
        RemoveAllListener();
        AddOnClickListener("Btn_Content", Btn_Content);
    }

    void Btn_Content(InputUIOnClickEvent inputEvent)
    {
        // Type None has no case, so clicking it plays nothing.
        switch (cityReward.data.m_Type)
        {
            case CityRewardType.Capacity:
                AudioAvoidManager.PlaySFX("SFX_Capacity");
                break;
            case CityRewardType.CapacityAddSpeed:
                AudioAvoidManager.PlaySFX("SFX_CapacityAddSpeed");
                break;
            case CityRewardType.MemoryKey:
                AudioAvoidManager.PlaySFX("SFX_Memories");
                break;
            case CityRewardType.Time:
                AudioAvoidManager.PlaySFX("SFX_TimeReward");
                break;
        }
    }

    public void UpdateUI()
    {
        // A None reward hides the whole item, and the switch below leaves it untouched.
        gameObject.SetActive(cityReward.data.m_Type != CityRewardType.None);
        SetActive("Select", false);
        switch (cityReward.data.m_Type)
        {
            case CityRewardType.None:
                break;
            case CityRewardType.Capacity:
                UGUITool.SetImageSprite(GetImage("Icon"), ShowManager.icon_capacity1, ShowManager.icon_capacity2);
                GetImage("Icon").color = Color.white;
                // Capacity values are fractions shown as percentages, so 0.25 becomes "+25%".
                // Memory keys show the raw value, and time rewards are formatted by GetTimeHMS.
                SetText("Text", "+" + (cityReward.data.m_Value*100) + "%");
                break;
            case CityRewardType.CapacityAddSpeed:
                UGUITool.SetImageSprite(GetImage("Icon"), ShowManager.icon_capacitySpeed);
                GetImage("Icon").color = ShowManager.color_orange;
                SetText("Text", "+" + (cityReward.data.m_Value * 100) + "%");
                break;
            case CityRewardType.MemoryKey:
                UGUITool.SetImageSprite(GetImage("Icon"), ShowManager.icon_memories);
                GetImage("Icon").color = ShowManager.color_orange;
                SetText("Text", "+" + cityReward.data.m_Value);
                break;
            case CityRewardType.Time:
                UGUITool.SetImageSprite(GetImage("Icon"), ShowManager.icon_time);
                GetImage("Icon").color = ShowManager.color_orange;
                SetText("Text", "+" + TimeManager.Instance.GetTimeHMS(cityReward.data.m_Value));
                break;
        }
    }

    public void OnSelect()
    {
        SetActive("Select", true);
    }
}
