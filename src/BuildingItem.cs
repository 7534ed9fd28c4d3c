/*
 * One row of the building list, showing a production line's stock, workers, progress and cost, and
 * letting the player queue a new line by spending one unit of stock. After BuildingWindow calls
 * IniItem with a BuildingInfo, LateUpdate adds elapsed time to that info's CanBuildNum and Update
 * redraws texts, sliders and tips every frame. The same prefab serves as the locked placeholder
 * row, which gets no info and does nothing per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingItem : UIBase
{
    BuildingInfo buildingInfo;
    BuildingWindow buildingWindow;
    bool isInit;

    /// <summary>
    /// 完成时间数值
    /// </summary>
    const float c_buildTime = 10f;

    #region 初始化

    public void IniItem(BuildingInfo l_buildingInfo, BuildingWindow l_buildingWindow,bool isLock=false)
    {
        SetActive("Lock", isLock);
        SetActive("Img_Lock", isLock);

        // A locked row keeps buildingInfo null and isInit false, which makes UpdateCanBuildNum and
        // UpdateUI return early for it.
        if (isLock)
        {
            return;
        }
        buildingInfo = l_buildingInfo;
        buildingWindow = l_buildingWindow;
        slider_Worker = GetSlider("Slider");
        slider_Worked = GetSlider("Slider_Worker");
        isInit = true;
        InitUI();
        // Credits stock for the value returned by GetCloseBuildingTime, passed as seconds, before
        // the per-frame growth takes over.
        UpdateCanBuildNum(PlayerInfoManager.Instance.GetCloseBuildingTime());
        // Listeners are cleared first so initialising the same item again does not stack a second
        // Btn_Build handler.
        RemoveAllListener();
        AddOnClickListener("Btn_Build", Btn_Build);
    }

    protected override void OnUIDestroy()
    {
        isInit = false;
    }
    #endregion

    #region 生长

    UnityEngine.UI.Slider slider_Worker;
    UnityEngine.UI.Slider slider_Worked;

    void Update()
    {


        UpdateUI();
    }

    private void LateUpdate()
    {
        UpdateCanBuildNum(Time.deltaTime);
    }
    #endregion

    #region 按钮事件
    public void InitUI()
    {
        SetText("txt_Cost", new ScienceNum(buildingInfo.Data.m_Cost).GetString());
        UpdateUI();
    }

    void UpdateCanBuildNum(float second)
    {
        if (buildingInfo == null)
        {
            return;
        }
        // Example: at CanBuildNum 1.3 with 2.5 s passed it becomes 1.55 and fillX 0.55, giving a
        // height offset of 128 × (0.55 − 1) = −57.6. At the cap, fillX is 1 and the offset is 0, a
        // full bar.
        float fillX = 0f;
        if (buildingInfo.CanBuildNum < BuildingInfoManager.Instance.MaxCanBuildNum)
        {
            buildingInfo.CanBuildNum += second / BuildingItem.c_buildTime;
            fillX = buildingInfo.CanBuildNum - (int)buildingInfo.CanBuildNum;
            if (buildingInfo.CanBuildNum >= BuildingInfoManager.Instance.MaxCanBuildNum)
            {
                buildingInfo.CanBuildNum = BuildingInfoManager.Instance.MaxCanBuildNum;
                fillX = 1f;
            }
        }
        else
        {
            fillX = 1f;
        }
        GetRectTransform("Fill_Build").sizeDelta = new Vector2(0f, 128f * (fillX - 1f));
    }
    public void UpdateUI()
    {
        if (!isInit)
        {
            return;
        }

        string popuAddSpeed = buildingInfo.PopuAddSpeed.ToString();
        string buffIconPopuHint = "每条可提高产能增速" + ShowManager.ui_txtOrange + popuAddSpeed + ShowManager.ui_txtEnd + "/s";
        if(CityManager.Instance.Info.Efficiency> 1f)
        {
            buffIconPopuHint = buffIconPopuHint + " x" + ShowManager.ui_txtOrange + CityManager.Instance.Info.Efficiency   + ShowManager.ui_txtEnd;
        }
        SetText("txt_Name", ShowManager.ui_bold+ buildingInfo.Data.m_Name + ShowManager.ui_boldEnd + " 生产线 x" + buildingInfo.Num);
        SetText("txt_WaitingBuild", "等待建造：" + ShowManager.ui_txtOrange + buildingInfo.WaitNum + ShowManager.ui_txtEnd + "条");
        SetText("txt_Worker", "投入产能" + buildingInfo.worker);
        SetText("txt_Describe", buffIconPopuHint);
        SetText("txt_Worked", buildingInfo.WorkedTime.GetString());
        SetText("txt_canBuiild", "库存：" + (int)buildingInfo.CanBuildNum+"/"+ BuildingInfoManager.Instance.MaxCanBuildNum);
        UGUITool.SetImageSprite(GetImage("Img_Icon"), buildingInfo.Data.m_Icon);
        // Both sliders are fractions: workers over the maximum for this key, and worked time over
        // the line's cost.
        slider_Worker.value = buildingInfo.worker / (BuildingInfoManager.Instance.GetMaxWorkerNum(buildingInfo.Key));
        slider_Worked.value = buildingInfo.WorkedTime / new ScienceNum(buildingInfo.Data.m_Cost);
        if (buildingInfo.WaitNum <= 0 && buildingInfo.Num <= 0 )
        {
            SetActive("Img_Tip", true);
        } else
        {
            SetActive("Img_Tip", false);
        }

        SetActive("Img_Tip2", buildingInfo.worker.IsZero());
    }

    void Btn_Build(InputUIOnClickEvent inputEvent)
    {
        // This needs one full unit of stock.
        if (buildingInfo.CanBuildNum >= 1f)
        {
            ShowManager.PlaySFX_Click1();
            // Only a whole unit is spent, and the leftover fraction keeps growing toward the next
            // unit.
            buildingInfo.CanBuildNum--;
            BuildingInfoManager.Instance.AddBuildingWaitingList(buildingInfo.Key, 1, null);
            UpdateUI();
            if (buildingInfo.worker.IsZero())
            {
                AudioAvoidManager.PlaySFXOnce("SFX_SetWorker");
            }
        }
        else
        {
            HintWindow.ShowHint("正在调配资源");
            AudioAvoidManager.PlaySFX("SFX_IsBusy");
        }
    }

    public void BuildingWorkerChange()
    {
        if (!isInit)
        {
            return;
        } 
        // Turns the slider into a worker count capped by what the player has free. Example: a
        // maximum of 100 and slider 0.8 give 80. With 30 already here, 50 more are needed. If the
        // player has only 20 free, the count becomes 20 + 30 = 50 and the slider moves back to
        // 0.5.
        ScienceNum result = BuildingInfoManager.Instance.GetMaxWorkerNum(buildingInfo.Key);
        result.Multiply(slider_Worker.value);

        ScienceNum workLess = new ScienceNum(result);
        workLess.Subtract(buildingInfo.worker);
        if (PlayerInfoManager.Instance.PlayerInfo.worker.Compire(workLess) == CompireResult.Less)
        {
            result = new ScienceNum(PlayerInfoManager.Instance.PlayerInfo.worker);
            result.Add(buildingInfo.worker);
            slider_Worker.value = result.Division(BuildingInfoManager.Instance.GetMaxWorkerNum(buildingInfo.Key));
        }
        PlayerInfoManager.Instance.ChangeBuildingWorkerNum(buildingInfo.Key, result);
        SetText("txt_Worker", "投入产能" + buildingInfo.worker);
    }

    #endregion
}
