/// <summary>
/// 通用回调
/// </summary>
public delegate void CallBack_Void();
/// <summary>
/// Same shape with one string argument; the next takes a bool.
/// </summary>
public delegate void CallBack_Void_S(string str);
public delegate void CallBack_Void_B(bool bln);
