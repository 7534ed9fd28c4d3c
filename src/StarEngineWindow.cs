/*
 * Engine list window that creates one EngineItem per entry in the StarEngineDataGenerate table. It
 * repaints an item whenever an EngineInfoChangeEvent names that item's key. Stored EngineInfos
 * fill the first items, and fresh infos built from the table fill the rest. It listens for the
 * event only between OnOpen and OnClose, and gives other windows UI positions for its About button
 * and engine items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarEngineWindow : UIWindowBase
{
    private List<EngineItem> engineItems = new List<EngineItem>();

    public override void OnOpen()
    {
        // With no engines stored, the key of the first table entry is unlocked before
        // InitAllEngine builds the items.
        if(EngineManager.Instance.EngineInfos.Count == 0)
        {
            //给一个解锁起始引擎
            string key = DataGenerateManager<StarEngineDataGenerate>.GetAllDataList()[0].m_key;
            EngineManager.Instance.UnlockEngine(key);
        }

        AddEventListener();
        AddButtonEvent();
        InitAllEngine();
        UIManager.GetUI<MainWindow>().ShowLight_Engine(false);

        AudioAvoidManager.PlaySFXOnce("SFX_Engines");
        AudioAvoidManager.PlaySFXRandom("SFX_Reason", 0.03f, 2);
    }

    public override void OnClose()
    {
        // Pairs with AddEventListener in OnOpen, so a closed window no longer repaints items on
        // engine changes.
        RemoveEventListener();

        // One-time close effects, only while SFX_CreateCity is missing from SFXKey: its sound,
        // then the city effect on MainWindow after a delay of 5.
        if (!SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_CreateCity"))
        {
            AudioAvoidManager.PlaySFXOnce("SFX_CreateCity");

            Timer.DelayCallBack(5, (o) =>
            {
                UIManager.GetUI<MainWindow>().ShowLight_CityEffect(true);
            });
        }
    }

    public override void OnRefresh()
    {
        return;
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_Engine();
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.EnterAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_Engine(), ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.ExitAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_About", Btn_About);
    }

    void Btn_About(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<StarEngineAboutWindow>();
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    void AddEventListener()
    {
        GlobalEvent.AddTypeEvent<EngineInfoChangeEvent>(OnEngineInfoChange);
    }

    void RemoveEventListener()
    {
        GlobalEvent.RemoveTypeEvent<EngineInfoChangeEvent>(OnEngineInfoChange);
    }

    void OnEngineInfoChange(EngineInfoChangeEvent e, object[] args)
    {
        UpdateOneEngine(e.key);
    }

    void InitAllEngine()
    {
        ClearEngine();

        List<StarEngineDataGenerate> starEngineDataGenerates = DataGenerateManager<StarEngineDataGenerate>.GetAllDataList();

        for (int i = 0; i < starEngineDataGenerates.Count; i++)
        {
            EngineInfo engineInfo = null;
            // Stored infos and table entries are paired by position, not by key: with 5 entries
            // and 2 stored infos, items 0 and 1 use the stored infos and items 2 to 4 get new
            // infos built from the table.
            if (i < EngineManager.Instance.EngineInfos.Count)
            {
                engineInfo = EngineManager.Instance.EngineInfos[i];
            }
            else
            {
                engineInfo = new EngineInfo(starEngineDataGenerates[i]);
            }

            EngineItem engineItem = (EngineItem)CreateItem("EngineItem", "Engines");
            engineItem.InitItem(engineInfo);
            engineItems.Add(engineItem);
        }
    }

    private void ClearEngine()
    {
        for (int i = 0; i < engineItems.Count; i++)
        {
            DestroyItem(engineItems[i]);
        }
        engineItems.Clear();
    }

    private void UpdateOneEngine(string key)
    {
        for (int i = 0; i < engineItems.Count; i++)
        {
            // Every item with a matching key is reinitialized from EngineManager's current info;
            // InitItem repaints it and re-registers its click.
            if (engineItems[i].engineInfo.Key == key)
            {
                Debug.LogWarning("更新发动机" + key);

                engineItems[i].InitItem(EngineManager.Instance.GetEngineInfoByKey(key));
            }
        }
    }

    public Vector3 GetUIPos_About()
    {
        // Offset of the About button from this window, converted with this window's camera;
        // StarEngineAboutWindow animates from it.
        Vector3 worldPos = GetGameObject("Btn_About").transform.position - transform.position;
        return WorldPosToUIPos(worldPos, cameraKey);
    }

    public Vector3 GetUIPos_EngineItem(string key)
    {
        // If no item has the key, the zero offset is converted; if several items match, the last
        // one wins.
        Vector3 worldPos = Vector3.zero;
        for (int i = 0; i < engineItems.Count; i++)
        {
            if (engineItems[i].engineInfo.Key == key)
            {
                worldPos = engineItems[i].GetGameObject("Btn_Click").transform.position - transform.position;
            }
        }
        return WorldPosToUIPos(worldPos, cameraKey);
    }
}
