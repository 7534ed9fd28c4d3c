/*
 * Shows the city overview window: on open it wires the close and about buttons, builds one
 * CityItem for each nonzero continent field of every CityEffectDataGenerate row, and switches off
 * the MainWindow city-effect light. The items go into five per-continent lists that
 * ClearAllCityItem destroys and empties. The enter and exit animations scale and move the root
 * between the MainWindow city-effect position and the centre, and the base animation coroutine
 * starts only when the move tween finishes. On close the items are removed, and the memories sound
 * and a delayed MainWindow memory light follow unless the settings already list that sound key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 城市总览 CitysWindow.cs
/// </summary>
public class CitysWindow : UIWindowBase
{
    /// <summary>
    /// Each list holds the items created under its continent's parent. UpdateCitys fills them and
    /// ClearAllCityItem destroys and empties all five, so they hold items only while the window is
    /// open.
    /// </summary>
    List<CityItem> cityItems_Europe = new List<CityItem>();
    List<CityItem> cityItems_Asian = new List<CityItem>();
    List<CityItem> cityItems_Africa = new List<CityItem>();
    List<CityItem> cityItems_Oceania = new List<CityItem>();
    List<CityItem> cityItems_America = new List<CityItem>();

    public override void OnOpen()
    {
        AddButtonClick();
        UpdateCitys();

        AudioAvoidManager.PlaySFXOnce("SFX_CityEffect");
        UIManager.GetUI<MainWindow>().ShowLight_CityEffect(false);
    }
    public override void OnClose()
    {
        //清理UI Item的数据
        ClearAllCityItem();
        // The sound and the delayed light are skipped once SFXKey contains "SFX_Memories";
        // otherwise they come back on every close.
        if (!SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_Memories"))
        {
            AudioAvoidManager.PlaySFXOnce("SFX_Memories");

            // After 4 seconds the MainWindow memory light turns on; this runs from the timer,
            // after this window has already begun closing.
            Timer.DelayCallBack(4f, (o) =>
            {
                UIManager.GetUI<MainWindow>().ShowLight_Memory(true);
            });
           
        }
    }
    public override void OnRefresh()
    {
    }
    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        //UI进入动画
        ShowManager.PlaySFX_Open();
        //1.匹配位置
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_CityEffect();
        //2.缩放入场
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime, InterpType.Default);
        //3.移动入场
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (obj) =>
        {
            // The base enter animation, which receives the completion callbacks, starts only when
            // the move tween ends, so the window counts as opened after the tween and not when
            // this coroutine returns.
            StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        });
        // This coroutine itself only waits one frame; the scale and move tweens keep running on
        // their own.
        yield return new WaitForEndOfFrame();
    }
    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack,params object[] objs)
    {
        //UI退出动画
        ShowManager.PlaySFX_Close();

        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, InterpType.Default);

        // The window shrinks back toward the same MainWindow city-effect position it grew from, so
        // enter and exit mirror each other.
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_CityEffect(), ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }
    //添加点击监听
    void AddButtonClick()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_About", Btn_About);
    }
    void Btn_About(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<CitysAboutWindow>();
    }
    #region 按钮监听方法
    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }
    #endregion
    #region 更新所有城市
    void UpdateCitys()
    {
        // Clearing first keeps a second call from leaving earlier items on screen beside the new
        // ones.
        ClearAllCityItem();
        List<CityEffectDataGenerate> effectDataGenerates = DataGenerateManager<CityEffectDataGenerate>.GetAllDataList();
        // One data row can yield up to five items, one per continent field that is not zero. The
        // index passed is the item's 1-based place in its continent list: with row A (Europe and
        // Asian nonzero) and row B (Europe only), Europe gets indices 1 and 2 and Asian gets 1.
        for (int i = 0; i < effectDataGenerates.Count; i++)
        {
            if (effectDataGenerates[i].m_Europe != 0)
            {
                CityItem cityItem = (CityItem)CreateItem("CityItem", "Europe");
                cityItems_Europe.Add(cityItem);
                cityItem.InitItem(effectDataGenerates[i], CityType.Europe, cityItems_Europe.Count);
            }
            if (effectDataGenerates[i].m_Asian != 0)
            {
                CityItem cityItem = (CityItem)CreateItem("CityItem", "Asian");
                cityItems_Asian.Add(cityItem);
                cityItem.InitItem(effectDataGenerates[i], CityType.Asian, cityItems_Asian.Count);
            }
            if (effectDataGenerates[i].m_Africa != 0)
            {
                CityItem cityItem = (CityItem)CreateItem("CityItem", "Africa");
                cityItems_Africa.Add(cityItem);
                cityItem.InitItem(effectDataGenerates[i], CityType.Africa, cityItems_Africa.Count);
            }
            if (effectDataGenerates[i].m_Oceania != 0)
            {
                CityItem cityItem = (CityItem)CreateItem("CityItem", "Oceania");
                cityItems_Oceania.Add(cityItem);
                cityItem.InitItem(effectDataGenerates[i], CityType.Oceania, cityItems_Oceania.Count);
            }
            if (effectDataGenerates[i].m_America != 0)
            {
                CityItem cityItem = (CityItem)CreateItem("CityItem", "America");
                cityItems_America.Add(cityItem);
                cityItem.InitItem(effectDataGenerates[i], CityType.America, cityItems_America.Count);
            }
        }
    }
    void ClearAllCityItem()
    {
        // Each item is handed to DestroyItem before its list is cleared, so no list keeps a
        // reference to a destroyed item.
        for (int i = 0; i < cityItems_Europe.Count; i++)
        {
            DestroyItem(cityItems_Europe[i]);
        }
        cityItems_Europe.Clear();

        for (int i = 0; i < cityItems_Asian.Count; i++)
        {
            DestroyItem(cityItems_Asian[i]);
        }
        cityItems_Asian.Clear();

        for (int i = 0; i < cityItems_Africa.Count; i++)
        {
            DestroyItem(cityItems_Africa[i]);
        }
        cityItems_Africa.Clear();

        for (int i = 0; i < cityItems_Oceania.Count; i++)
        {
            DestroyItem(cityItems_Oceania[i]);
        }
        cityItems_Oceania.Clear();

        for (int i = 0; i < cityItems_America.Count; i++)
        {
            DestroyItem(cityItems_America[i]);
        }
        cityItems_America.Clear();
    }
    #endregion


    #region 抽离方法
    /// <summary>
    /// 获得关于按钮UI坐标
    /// </summary>
    public Vector3 GetUIPos_About()
    {
        // The button's offset from this window is taken in world space and then converted with
        // this window's cameraKey into a UI position.
        Vector3 wPos = GetGameObject("Btn_About").transform.position - this.transform.position;
        return WorldPosToUIPos(wPos, cameraKey);
    }
    #endregion

}
