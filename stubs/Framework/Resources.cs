// Replacement for the UI/application framework's resource, image, object pool and clipboard helpers: there is no art, so a loaded asset is a blank placeholder of that name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class ResourceManager
{
    public static T Load<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }
}

public static class UGUITool
{
    public static void SetImageSprite(Image image, string name, bool isNativeSize = false)
    {
        image.sprite = ResourceManager.Load<Sprite>(name);
    }

    public static void SetImageSprite(Image image, string atlasName, string name, bool isNativeSize = false)
    {
        SetImageSprite(image, name, isNativeSize);
    }
}

public static class GameObjectManager
{
    /// <summary>
    /// Makes an object of that name, with the component type of that name where one exists.
    /// </summary>
    public static GameObject CreateGameObjectByPool(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        var type = typeof(GameObjectManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        if (type != null)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static void DestroyGameObjectByPool(GameObject go)
    {
        UnityEngine.Object.Destroy(go);
    }
}

public static class ClipboardManager
{
    /// <summary>
    /// There is no desktop clipboard here: the text is kept and logged.
    /// </summary>
    public static string s_text;

    public static void ToClipboard(string text)
    {
        s_text = text;
        Debug.Log("ToClipboard " + text);
    }
}
