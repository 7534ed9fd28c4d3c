/*
 * Runs a pooled popup text that fades in over half a second, starts fading out after one second
 * and returns itself to the pool after two seconds.
 */
using UnityEngine;

public class ShowRewardItem : UIBase
{
    public void InitItem(string value)
    {
       
        SetText("Text", value);
        // Reset so the text appears at the centre of the object it was created under.
        transform.localPosition = Vector2.zero;
        PlayAnim();
    }

    public void PlayAnim()
    {
        AnimSystem.UguiAlpha(GetGameObject("Text"), 0, 1, 0.5f);
        Timer.DelayCallBack(1, (o) =>
        {
            AnimSystem.UguiAlpha(GetGameObject("Text"), null, 0, 0.5f);
        });

        Timer.DelayCallBack(2, (o) =>
        {
            GameObjectManager.DestroyGameObjectByPool(gameObject);
        });
    }
}
