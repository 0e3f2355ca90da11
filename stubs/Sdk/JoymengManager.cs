// Stand-in for the operator SDK (not the vendor's code): pages, ads and logins do nothing visible,
// logs are printed.
using System;
using UnityEngine;

public class JoymengManager
{
    public static readonly JoymengManager instance = new JoymengManager();

    public JoymengSDK joymengSDK = new JoymengSDK();
    public LogSender logSender = new LogSender();

    public void RegisterUIInf(UIInf inf)
    {
    }
}

public class JoymengSDK
{
    public static event Action OnGotPackageListData;

    public string getUid()
    {
        return ServerData.GetStringParam("uid", "0");
    }

    public bool IsCM() { return false; }
    public bool isPPS() { return false; }
    public bool is4399() { return false; }

    public void RegisterActLogo(UITexture texture, bool isShow, Action<bool> onResult)
    {
        onResult(false);
    }

    /// <summary>The activity page needs the operator's server, which is not here.</summary>
    public bool showActivityPage(bool isShow)
    {
        Debug.Log("[JoymengSDK] showActivityPage: no server");
        return false;
    }

    public void openOldRank(string uid, string page) { Debug.Log("[JoymengSDK] openOldRank " + page); }
    public void openKefu() { Debug.Log("[JoymengSDK] openKefu"); }
    public void showInitAd() { Debug.Log("[JoymengSDK] showInitAd"); }
    public void showMailDialogT(string type) { Debug.Log("[JoymengSDK] showMailDialogT " + type); }

    /// <summary>No mail server: the unread count is 0.</summary>
    public void GetNeverReadMailNum()
    {
        GameEventDispatcher.dispatchEvent(this, new OnMailCountChangeEvent { curCount = 0 });
    }
}

public class OnMailCountChangeEvent : GameEvent
{
    public int curCount;
}

public class LogSender
{
    public void SendPageLog(bool isStart, string page, string button, string data)
    {
        Debug.Log("[LogSender] " + page + " " + button + " " + data);
    }

    public void sendPlayLog(bool isWin)
    {
        Debug.Log("[LogSender] play " + isWin);
    }
}

public interface UIInf
{
    void ShowPanel(string panelName, int depth = 0);
    GameObject getPanel(string panelName);
    void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "");
    void CallPush(string callType, string[] list);
}

public enum NOTE_FROM { NONE }
public enum NOTE_REASON { NONE }

namespace Joyment { }
namespace JoymentSDK { }
