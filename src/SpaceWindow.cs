/*
 * Window with no setup or refresh work. Its enter and exit animations start the base animation at
 * once and wait one frame, so it opens and closes without the scale-and-move effect the other
 * windows add.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceWindow : UIWindowBase
{
    public override void OnOpen()
    {
        return;
    }

    public override void OnRefresh()
    {
        return;
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        yield return new WaitForEndOfFrame();
    }
}
