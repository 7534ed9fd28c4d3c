/*
 * Shows one engine as a clickable tile. InitItem stores the EngineInfo, then paints the
 * background, three stars and name from its Level and Key. It also wires the click that opens
 * EngineInfoWindow for that engine, and it can be called again to repaint the tile.
 */
using UnityEngine;

public class EngineItem : UIBase
{
    public EngineInfo engineInfo;

    public void InitItem(EngineInfo l_engineInfo)
    {
        engineInfo = l_engineInfo;
        UpdateItem();

        // Listeners are cleared before adding, so calling InitItem again to refresh the tile does
        // not register Btn_Click twice.
        RemoveAllListener();
        AddOnClickListener("Btn_Click", Btn_Click);
    }

    void Btn_Click(InputUIOnClickEvent inputEvent)
    {
        // The static key is set before the window opens, and InitWindow then receives the same
        // info.
        EngineInfoWindow.engineKey = engineInfo.Key;
        ApplicationStatusManager.s_currentAppStatus.OpenUI<EngineInfoWindow>().InitWindow(engineInfo);
    }

    private void UpdateItem()
    {
        //锁定状态光亮状态
        if(engineInfo.Level < 0)
        {
            UGUITool.SetImageSprite(GetImage("Btn_Click"), "Icon_Engine_bg_locked");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Btn_Click"), "Icon_Engine_bg");
        }
        


        // Each star lights when Level passes its index: Level 2 lights Left and Center and leaves
        // Right off, while Level 0 or below leaves all three off.
        if (engineInfo.Level > 0)
        {
            UGUITool.SetImageSprite(GetImage("Left Star"), "icon_stars_small", "icon_stars_small_0");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Left Star"), "icon_stars_small_off", "icon_stars_small_off_0");
        }


        if (engineInfo.Level > 1)
        {
            UGUITool.SetImageSprite(GetImage("Center Star"), "icon_stars_small", "icon_stars_small_1");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Center Star"), "icon_stars_small_off", "icon_stars_small_off_1");
        }

        if (engineInfo.Level > 2)
        {
            UGUITool.SetImageSprite(GetImage("Right Star"), "icon_stars_small", "icon_stars_small_2");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Right Star"), "icon_stars_small_off", "icon_stars_small_off_2");
        }


        SetText("Name", "SE#" + engineInfo.Key);
    }
}
