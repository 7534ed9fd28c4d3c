/*
 * Gathers shared presentation constants: Unity rich-text tags for orange and bold text, icon
 * resource names, a UI animation time, a lazily loaded gray UI material, and shortcuts that play
 * fixed UI sound clips.
 */
using UnityEngine;

/// <summary>
/// 展示方式管理
/// </summary>
public class ShowManager
{
    //整体效果
    public static readonly string ui_txtOrange = " <color=#CE6730ff>";
    /// <summary>
    /// Text is wrapped as ui_txtOrange + text + ui_txtEnd; the opening tag starts with a space, so
    /// a space appears before the colored text.
    /// </summary>
    public static readonly string ui_txtEnd = "</color>";
    public static readonly string ui_bold = "<b>";
    public static readonly string ui_boldEnd = "</b>";
    public static readonly Color color_orange = new Color(0.7764706f, 0.39215687f, 0.19607843f);

    //图标
    public static readonly string icon_capacitySpeed = "icon_capacitySpeed";    
    /// <summary>
    /// The first worker and first capacity icons use the same name, "icon_values".
    /// </summary>
    public static readonly string icon_worker1 = "icon_values";
    public static readonly string icon_worker2 = "icon_money";
    public static readonly string icon_capacity1 = "icon_values";
    public static readonly string icon_capacity2 = "icon_values_1";
    public static readonly string icon_time = "icon_time";
    public static readonly string icon_memories = "icon_memories";
    /// <summary>
    /// Ends with an underscore, so it serves as a name prefix.
    /// </summary>
    public static readonly string icon_continent = "Icon_Continent_";
    public static readonly string icon_refresh = "Debcris_Refresh"; //刷新图标


    //UI动画速率
    public static readonly float c_uiAnimTime = 0.15f;


    private static Material mat_GrayUI;

    public static Material Mat_GrayUI
    {
        get
        {
            if (mat_GrayUI == null)
            {
                // Loaded once from "Mat_UIGray" and cached; if the load gives null, it is tried
                // again on the next read.
                mat_GrayUI = ResourceManager.Load<Material>("Mat_UIGray");
            }
            return mat_GrayUI;
        }
        set { mat_GrayUI = value; }
    }

    public static void PlaySFX_Open()
    {
        // Each of these helpers plays one fixed clip through AudioAvoidManager.PlaySFX with the
        // same second argument, 1.
        AudioAvoidManager.PlaySFX("SFX_Click_Open", 1);
    }

    public static void PlaySFX_Close()
    {
        AudioAvoidManager.PlaySFX("SFX_Click_Close", 1);
    }

    public static void PlaySFX_Toogle_On()
    {
        AudioAvoidManager.PlaySFX("SFX_Toogle_On", 1);
    }

    public static void PlaySFX_Toogle_Off()
    {
        AudioAvoidManager.PlaySFX("SFX_Toogle_Off", 1);
    }

    public static void PlaySFX_Click1()
    {
        AudioAvoidManager.PlaySFX("SFX_Click_1", 1);
    }

    public static void PlaySFX_Click2()
    {
        AudioAvoidManager.PlaySFX("SFX_Click_2", 1);
    }
}
