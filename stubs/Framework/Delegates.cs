// Replacement for the UI/application framework's delegate types.

public delegate void CallBack();

public delegate void CallBack<T>(T arg);

public delegate void TimerCallBack(params object[] objs);

public delegate void AnimCallBack(params object[] objs);

public delegate void UICallBack(UIWindowBase UI, params object[] objs);

public delegate void UIAnimCallBack(UIWindowBase UIbase, UICallBack callBack, params object[] objs);

public delegate void InputEventHandle<T>(T inputEvent);

public delegate void EventHandle<T>(T e, params object[] args);
