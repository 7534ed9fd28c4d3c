// Replacement for the UI/application framework's UI layer: windows, their named elements, items and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InputUIOnClickEvent
{
    /// <summary>
    /// compName is dropped in this stub, so the event object keeps nothing of it.
    /// </summary>
    public InputUIOnClickEvent(string compName)
    {
    }
}

public class UIBase : MonoBehaviour
{
    readonly Dictionary<string, GameObject> m_elements = new Dictionary<string, GameObject>();
    readonly List<KeyValuePair<Button, Action>> m_listeners = new List<KeyValuePair<Button, Action>>();

    public string UIEventKey { get; private set; }
    public int UIID { get; private set; }

    protected virtual GameObject Root => gameObject;

    public void Init(string UIEventKey, int id)
    {
        this.UIEventKey = UIEventKey;
        UIID = id;
        OnInit();
    }

    public virtual void OnInit()
    {
    }

    protected virtual void OnUIDestroy()
    {
    }

    /// <summary>
    /// One of this UI's own elements, made under its root on the first ask, as the prefab holds it.
    /// </summary>
    public GameObject GetGameObject(string name)
    {
        if (!m_elements.TryGetValue(name, out var element) || !element)
        {
            element = new GameObject(name);
            element.transform.SetParent(Root.transform);
            m_elements[name] = element;
        }
        return element;
    }

    public Image GetImage(string name) => GetGameObject(name).GetComponent<Image>();

    public Slider GetSlider(string name) => GetGameObject(name).GetComponent<Slider>();

    public RectTransform GetRectTransform(string name) => GetGameObject(name).GetComponent<RectTransform>();

    public void SetText(string name, string text) => GetGameObject(name).GetComponent<Text>().text = text;

    public void SetSlider(string name, float value) => GetSlider(name).value = value;

    public void SetActive(string name, bool active) => GetGameObject(name).SetActive(active);

    public void AddOnClickListener(string name, InputEventHandle<InputUIOnClickEvent> callback)
    {
        var button = GetGameObject(name).GetComponent<Button>();
        Action call = () => callback(new InputUIOnClickEvent(name));
        button.onClick.AddListener(call);
        m_listeners.Add(new KeyValuePair<Button, Action>(button, call));
    }

    public void RemoveAllListener()
    {
        foreach (var listener in m_listeners)
        {
            listener.Key.onClick.RemoveListener(listener.Value);
        }
        m_listeners.Clear();
    }

    /// <summary>
    /// Makes an item named itemName under the element fatherName, with the UI type of that name.
    /// </summary>
    public UIBase CreateItem(string itemName, string fatherName)
    {
        var item = GameObjectManager.CreateGameObjectByPool(itemName, GetGameObject(fatherName)).GetComponent<UIBase>();
        item.Init(UIEventKey, UIID);
        return item;
    }

    public void DestroyItem(UIBase item)
    {
        item.OnUIDestroy();
        item.RemoveAllListener();
        Destroy(item.gameObject);
    }
}

public class UIWindowBase : UIBase
{
    public GameObject m_uiRoot;
    public string cameraKey = "DefaultUI";

    protected override GameObject Root => m_uiRoot;

    public virtual void OnOpen()
    {
    }

    public virtual void OnClose()
    {
    }

    public virtual void OnRefresh()
    {
    }

    public virtual IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        animComplete(this, callBack, objs);
        yield break;
    }

    public virtual IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        animComplete(this, callBack, objs);
        yield break;
    }

    /// <summary>
    /// World and UI space are one here: the position comes back as it is.
    /// </summary>
    public Vector3 WorldPosToUIPos(Vector3 worldPos, string cameraKey) => worldPos;
}

public static class UIManager
{
    static readonly List<UIWindowBase> s_open = new List<UIWindowBase>();
    static readonly List<UIWindowBase> s_hidden = new List<UIWindowBase>();
    static readonly Dictionary<string, Camera> s_cameras = new Dictionary<string, Camera>();
    static int s_nextId;

    /// <summary>
    /// The open windows, oldest first.
    /// </summary>
    public static IReadOnlyList<UIWindowBase> OpenWindows => s_open;

    public static T CreateUIWindow<T>() where T : UIWindowBase
    {
        // In this stub the window is an empty GameObject named after its type, and no prefab is
        // loaded.
        var window = new GameObject(typeof(T).Name).AddComponent<T>();
        window.m_uiRoot = window.gameObject;
        window.Init(typeof(T).Name, s_nextId++);
        window.gameObject.SetActive(false);
        s_hidden.Add(window);
        return window;
    }

    public static T OpenUIWindow<T>() where T : UIWindowBase
    {
        var window = s_hidden.OfType<T>().FirstOrDefault() ?? CreateUIWindow<T>();
        s_hidden.Remove(window);
        window.gameObject.SetActive(true);
        s_open.Add(window);
        window.OnOpen();
        window.StartCoroutine(window.EnterAnim((ui, callBack, objs) => callBack?.Invoke(ui, objs), null));
        return window;
    }

    public static void CloseUIWindow(UIWindowBase window)
    {
        if (window == null || !s_open.Remove(window))
        {
            return;
        }
        window.OnClose();
        window.StartCoroutine(window.ExitAnim((ui, callBack, objs) =>
        {
            // Hidden and kept for the next opening, which adds its listeners again.
            ui.RemoveAllListener();
            ui.gameObject.SetActive(false);
            s_hidden.Add(ui);
            callBack?.Invoke(ui, objs);
        }, null));
    }

    public static T GetUI<T>() where T : UIWindowBase => s_open.OfType<T>().LastOrDefault();

    public static Camera GetCamera(string key)
    {
        if (!s_cameras.TryGetValue(key, out var camera))
        {
            camera = new GameObject(key).AddComponent<Camera>();
            s_cameras[key] = camera;
        }
        return camera;
    }

    public static void Reset()
    {
        s_open.Clear();
        s_hidden.Clear();
        s_cameras.Clear();
    }
}
