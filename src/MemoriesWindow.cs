/*
 * Lists the memories the player has read as MemoryItem entries under Content and reveals new ones
 * one at a time. On open it builds one item per stored memory info and, if there are none yet,
 * reads the first memory straight away; on close it destroys all items. ShowNextMemory is called
 * from a MemoryItem's next button; it reads the next memory from MemoriesManager and appends it to
 * the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MemoriesWindow : UIWindowBase
{

    /// <summary>
    /// Items created under Content, kept so they can be destroyed on close or before a rebuild.
    /// </summary>
    List<MemoryItem> memoryItems = new List<MemoryItem>();

    public override void OnOpen()
    {
        AddButtonEvent();

        InitReadedMemory();

        // With no stored memories there would be no item and so no next button, so the first
        // memory is shown automatically.
        if (MemoriesManager.Instance.Info.MemoryInfos.Count == 0)
        {
            ShowNextMemory();
        }

        AudioAvoidManager.PlaySFXOnce("SFX_Memory");

        UIManager.GetUI<MainWindow>().ShowLight_Memory(false);
    }

    public override void OnClose()
    {
        ClearMemoryItem();
    }

    public override void OnRefresh()
    {
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_Memory();

        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime, InterpType.Default, false, RepeatType.Once, -1, 0.0f, null, null);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, 
            (obj) => 
            {
                StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
            }, null);


        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, InterpType.Default, false, RepeatType.Once, -1, 0.0f, null, null);
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_Memory(), ShowManager.c_uiAnimTime, 0.0f, InterpType.Default, false, RepeatType.Once, -1,
            (obj) =>
            {
                StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
            }, null);

        yield return new WaitForEndOfFrame();
    }

    private void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
    }

    #region 事件

    private void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        //关闭窗口
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }
    #endregion

    #region 逻辑

    /// <summary>
    /// 显示下张未读记忆
    /// </summary>
    public void ShowNextMemory()
    {
        // Both checks must pass. The new item's index is the current item count, so with 3 items
        // the new one gets index 3 and becomes the last entry.
        if (MemoriesManager.Instance.HaveNextMemory() && MemoriesManager.Instance.HaveNextData())
        {
            var memory = MemoriesManager.Instance.ReadMemory();
            AddMemoryItem(memory, memoryItems.Count);
            RebuildLayout();
        }
    }

    private void InitReadedMemory()
    {
        var memorys = MemoriesManager.Instance.Info.MemoryInfos;

        // Clearing first keeps the items from doubling when the list is rebuilt.
        ClearMemoryItem();
        for (int i = 0; i < memorys.Count; i++)
        {
            AddMemoryItem(memorys[i],i);
        }
        RebuildLayout();
    }

    private void AddMemoryItem(MemoryInfo memoryInfo ,int index)
    {
        var item = (MemoryItem)CreateItem("MemoryItem", "Content");
        item.InitItem(memoryInfo, this, index);
        memoryItems.Add(item);
    }

    private void ClearMemoryItem()
    {
        for (int i = 0; i < memoryItems.Count; i++)
        {
            DestroyItem(memoryItems[i]);
        }
        memoryItems.Clear();
    }

    private void RebuildLayout()
    {
        // Forces Content's layout to update this frame, so added items are placed at once rather
        // than on a later layout pass.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(GetRectTransform("Content"));
    }
    #endregion
}
