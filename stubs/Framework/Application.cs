// Replacement for the UI/application framework's application core: the life-cycle events and the status machine.
using System;
using UnityEngine;

public enum GameAppMode
{
    Game
}

public class ApplicationManager : MonoBehaviour
{
    public static GameAppMode AppMode = GameAppMode.Game;

    public static Action s_OnApplicationUpdate;
    public static Action<bool> s_OnApplicationFocus;
    public static Action s_OnApplicationQuit;

    private void Update()
    {
        Timer.Update();
        AnimSystem.Update();
        s_OnApplicationUpdate?.Invoke();
    }

    private void OnApplicationFocus(bool focus)
    {
        s_OnApplicationFocus?.Invoke(focus);
    }

    private void OnApplicationQuit()
    {
        s_OnApplicationQuit?.Invoke();
    }
}

public abstract class IApplicationStatus
{
    public virtual void OnEnterStatus()
    {
    }

    public virtual void OnExitStatus()
    {
    }

    public T OpenUI<T>() where T : UIWindowBase => UIManager.OpenUIWindow<T>();

    public void CloseUI(UIWindowBase ui) => UIManager.CloseUIWindow(ui);

    public void CloseUI<T>() where T : UIWindowBase => UIManager.CloseUIWindow(UIManager.GetUI<T>());
}

public static class ApplicationStatusManager
{
    public static IApplicationStatus s_currentAppStatus;

    public static void EnterStatus<T>() where T : IApplicationStatus, new()
    {
        s_currentAppStatus?.OnExitStatus();
        s_currentAppStatus = new T();
        s_currentAppStatus.OnEnterStatus();
    }
}
