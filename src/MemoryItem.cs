/*
 * Displays one memory's text and, on the newest entry, a next button. The button asks the owning
 * MemoriesWindow for the next memory, or shows a hint explaining why none is available.
 */
using UnityEngine;

public class MemoryItem : UIBase
{
    private MemoryInfo memoryInfo;
    private MemoriesWindow memoriesWindow;

    public void InitItem(MemoryInfo l_memoryInfo, MemoriesWindow l_memoriesWindow , int index)
    {
        memoriesWindow = l_memoriesWindow;
        memoryInfo = l_memoryInfo;

        // Only the last entry gets the button: with 3 stored infos, indices 0 and 1 hide it and
        // index 2 shows it.
        SetActive("Btn_next", index >= MemoriesManager.Instance.Info.MemoryInfos.Count - 1);
        AddOnClickListener("Btn_next", Btn_next);
        UpdateUI();
    }

    private void Btn_next(InputUIOnClickEvent inputEvent)
    {
        if(ApplicationManager.AppMode != GameAppMode.Game)
        {
            // KeyNum goes up on each click, but only outside Game mode.
            MemoriesManager.Instance.Info.KeyNum += 1;
        }

        if (MemoriesManager.Instance.HaveNextMemory())
        {
            if (MemoriesManager.Instance.HaveNextData())
            {
                memoriesWindow.ShowNextMemory();
                // The newly appended item has its own button, so this one is hidden.
                SetActive("Btn_next", false);
            }
            else
            {
                HintWindow.ShowHint("敬请期待");
                AudioAvoidManager.PlaySFX("SFX_PlsWait");
                
            }
        }
        else
        {
            HintWindow.ShowHint("需要更多的记忆碎片");
            AudioAvoidManager.PlaySFX("SFX_MoreMemories");
        }
    }

    public void UpdateUI()
    {
        SetText("Text", "　　" + memoryInfo.Data.m_Info);
        // The button is drawn gray and the tip hidden unless both a next memory and its data
        // exist, which matches the checks in Btn_next.
        if (MemoriesManager.Instance.HaveNextMemory() && MemoriesManager.Instance.HaveNextData())
        {
            GetImage("Btn_next").material = null;
            SetActive("Img_tip", true);
        }
        else
        {
            GetImage("Btn_next").material = ShowManager.Mat_GrayUI;
            SetActive("Img_tip", false);
        }
    }
}
