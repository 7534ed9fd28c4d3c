/*
 * Displays one backpack slot as a quality-tinted icon with a level label, or hides both when the
 * slot is empty. Clicking a filled slot settles that single debris through ManagementManager and
 * plays a reward sound whose pitch rises with quality and level. It then empties the slot and
 * spawns a ShowRewardItem with the returned text. chessWindow writes debrisInfo directly and calls
 * UpdateShow and PlayLvUpEFX when merging.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyChessItem : UIBase
{
    public DebrisInfo debrisInfo;
    public void InitItem(DebrisInfo l_debrisInfo)
    {
        this.debrisInfo = l_debrisInfo;
        AddOnClickListener("Icon", OnClickChess);
        UpdateShow();
    }

    void OnClickChess(InputUIOnClickEvent inputEvent)
    {
        if (!DebrisInfo.IsNullDebris(debrisInfo))
        {
            // Settlement happens while debrisInfo is still set, since the pitch calculation below
            // also reads it before the slot is cleared.
            string tips = ManagementManager.Instance.SettleOneDebris(debrisInfo);

            float pitch = 1;
            //升级音效差异化
            switch (debrisInfo.debrisQuality)
            {
                case DebrisQuality.Bronze:
                    pitch = 0.1f;
                    break;
                case DebrisQuality.Silver:
                    pitch = 0.2f;
                    break;
                case DebrisQuality.Gold:
                    pitch = 0.3f;
                    break;
                case DebrisQuality.Diamond:
                    pitch = 0.4f;
                    break;      
                case DebrisQuality.Stars:
                    pitch = 0.5f;
                    break;            
            }
            // Example: Gold at level 1 gives 0.3 + (1 + 1) * 0.15 = 0.6; a quality outside the
            // five cases starts from 1.
            pitch += (debrisInfo.level + 1) * 0.15f;
            
            AudioAvoidManager.PlaySFX("SFX_Reward", pitch);
            //奖励弹出
            InitItem(null);
            // The popup is taken from the pool as a child of this slot and given this slot's event
            // key and id before its text is set.
            ShowRewardItem rewardItem = GameObjectManager.CreateGameObjectByPool("ShowRewardItem", gameObject).GetComponent<ShowRewardItem>();
            rewardItem.Init(UIEventKey,this.UIID);
            rewardItem.InitItem(tips);
        }
    }

    /// <summary>
    /// Holds at most one effect per slot; lvUpCount tags each play so that a delayed clear can tell
    /// whether it is still the latest one.
    /// </summary>
    GameObject EFX_lvUp;
    int lvUpCount;
    public void PlayLvUpEFX()
    {
        ClearLvUPEFX();
        // The prefab is chosen by the quality's name, for example "EFX_Explosion_Gold".
        EFX_lvUp = GameObjectManager.CreateGameObjectByPool("EFX_Explosion_" + debrisInfo.debrisQuality);
        EFX_lvUp.transform.SetParent(this.transform);
        EFX_lvUp.transform.localPosition = Vector3.zero;
        // The effect returns to the pool after 3 seconds; a new level-up first clears the old one,
        // and the old one's timer then leaves the new one alone.
        int _lvUpCount = ++lvUpCount;
        Timer.DelayCallBack(3, (o) =>
        {
            if (_lvUpCount == lvUpCount)
            {
                ClearLvUPEFX();
            }
        });
    }
    private void ClearLvUPEFX()
    {
        if (EFX_lvUp != null)
        {
            GameObjectManager.DestroyGameObjectByPool(EFX_lvUp);
            EFX_lvUp = null;
        }
    }

    public void UpdateShow()
    {
        Image icon = GetImage("Icon");
        // A null DebrisInfo and one with an empty key are both shown as an empty slot.
        if (debrisInfo == null || string.IsNullOrEmpty(debrisInfo.key))
        {
            SetActive("Icon", false);
            SetActive("Level", false);
            return;
        }
        SetActive("Level", true);
        SetActive("Icon", true);

        switch (debrisInfo.debrisType)
        {
            case DebrisType.Building:
                // Building icons come from the building data table by key; types outside these
                // three cases keep the sprite already set.
                UGUITool.SetImageSprite(icon, DataGenerateManager<BuildDataGenerate>.GetData(debrisInfo.key).m_Icon);
                break;
            case DebrisType.Refresh:
                UGUITool.SetImageSprite(icon, ShowManager.icon_refresh);
                break;
            case DebrisType.Time:
                UGUITool.SetImageSprite(icon, ShowManager.icon_time);
                break;
        }

        icon.color = ManagementManager.GetQualityColor(debrisInfo.debrisQuality);


        SetText("Level", "Lv" + debrisInfo.level);
    }
}
