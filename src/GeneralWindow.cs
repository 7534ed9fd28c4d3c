/*
 * Shows the player's capacity, worker count and capacity gain rate, and plays sounds for its
 * buttons. The text is refreshed on open, whenever a PlayerInfoChangeEvent arrives, and by a
 * one-second polling timer driven from Update. The event listener is added in OnOpen and removed
 * in OnClose, so the two calls must stay paired. The three shop buttons share one handler that
 * only shows a hint and plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneralWindow : UIWindowBase
{
    /// <summary>
    /// Seconds left until the next polled refresh; because it starts at 0, the first Update
    /// refreshes at once.
    /// </summary>
    private float playerInfoTimer = 0;

    public override void OnOpen()
    {
        UpdatePlayerInfo();
        AddEventListener();
        AddButtonEvent();
    }

    public override void OnClose()
    {
        RemoveEventListener();
    }

    public override void OnRefresh()
    {
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        // The base enter animation runs as its own coroutine, so this override finishes after one
        // end-of-frame wait however long the base takes.
        StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        yield return new WaitForEndOfFrame();
    }

    private void Update()
    {
        UpdateTimer_PlayerInfo();
    }

    private void AddButtonEvent()
    {
        AddOnClickListener("Btn_capacity", Btn_capacity);
        AddOnClickListener("Btn_worker", Btn_worker);
        AddOnClickListener("Btn_addSpeed", Btn_addSpeed);
        AddOnClickListener("Btn_Shop1", Btn_Shop);
        AddOnClickListener("Btn_Shop2", Btn_Shop);
        AddOnClickListener("Btn_Shop3", Btn_Shop);
    }

    private void Btn_Shop(InputUIOnClickEvent inputEvent)
    {
        HintWindow.ShowHint("暂未开放商店");
        AudioAvoidManager.PlaySFX("SFX_NoShop");
    }

    private void Btn_addSpeed(InputUIOnClickEvent inputEvent)
    {
        AudioAvoidManager.PlaySFX("SFX_CapacityAddSpeed");
    }

    private void Btn_worker(InputUIOnClickEvent inputEvent)
    {
        AudioAvoidManager.PlaySFX("SFX_Worker");
    }

    private void Btn_capacity(InputUIOnClickEvent inputEvent)
    {
        AudioAvoidManager.PlaySFX("SFX_Capacity");
    }

    #region 监听服务

    private void AddEventListener()
    {
        GlobalEvent.AddTypeEvent<PlayerInfoChangeEvent>(OnPlayerInfoChange);
    }

    private void RemoveEventListener()
    {
        GlobalEvent.RemoveTypeEvent<PlayerInfoChangeEvent>(OnPlayerInfoChange);
    }

    private void OnPlayerInfoChange(PlayerInfoChangeEvent e, params object[] args)
    {
        UpdatePlayerInfo();
    }

    #endregion

    #region 逻辑方法

    private void UpdateTimer_PlayerInfo()
    {
        // Counts down by frame time; at 60 frames per second a 1-second timer reaches zero after
        // about 60 frames, and the next frame then refreshes and resets it.
        if (playerInfoTimer > 0)
        {
            playerInfoTimer -= Time.deltaTime;
            return;
        }

        playerInfoTimer = 1f;//暂定1秒刷新
        UpdatePlayerInfo();
    }

    private void UpdatePlayerInfo()
    {
        SetText("capacityNum", PlayerInfoManager.Instance.PlayerInfo.capacity.ToString());
        SetText("workerNum", PlayerInfoManager.Instance.PlayerInfo.worker.ToString());
        // The gain rate gets a per-second suffix, so 5 is shown as "5/s".
        SetText("capacityAddNum", (PlayerInfoManager.Instance.GetCapacityAddSpeed().ToString()) + "/s");
    }

    #endregion
}
