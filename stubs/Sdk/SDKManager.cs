// Stand-in for the platform SDK (not the vendor's code): login and ads do nothing visible;
// ExitGame quits the program.
using UnityEngine;

public enum GameChannel { NONE, PURE, QQ, QQ_AMIGO, X360 }

public class SDKManager
{
    public static readonly SDKManager instance = new SDKManager();
    public static SDKManager Instance { get { return instance; } }

    public string scriptDefineSymbol = "";
    public GameChannel channel = GameChannel.NONE;
    public SdkInstance sdkInstance = new SdkInstance();
}

public class SdkInstance
{
    public void ExitGame()
    {
        Debug.Log("[Sdk] ExitGame");
        Application.Quit();
    }

    public void Login() { Debug.Log("[Sdk] Login"); }
    public void ShowAD() { Debug.Log("[Sdk] ShowAD"); }
    public void ShowInitBanner(bool isShow) { Debug.Log("[Sdk] ShowInitBanner " + isShow); }
}

public class AldeniaManager
{
    public static readonly AldeniaManager instance = new AldeniaManager();

    public AldeniaSDK aldeniaSDK = new AldeniaSDK();
    public LogSender logSender = new LogSender();
}

public class AldeniaSDK
{
    public string getUid()
    {
        return ServerData.GetStringParam("uid", "0");
    }
}

/// <summary>
/// The operator's prize wheel; the operator's server is not here, so it shows nothing and closes at
/// once: the phone-credit screen that opened it comes back and takes clicks again, as
/// OneKeyView.AfterClose does.
/// </summary>
public static class UIBigWheelMainPanel
{
    public enum CompetitionType { HuaFeiSai }

    public static void Show(CompetitionType type, int value)
    {
        Debug.Log("[Sdk] UIBigWheelMainPanel.Show " + type + " " + value);
        if (GetPhoneMoneyEndView.instance != null)
        {
            GetPhoneMoneyEndView.instance.ResetClickType();
            GetPhoneMoneyEndView.instance.ShowView();
        }
        else if (GetPhoneMoneyStartView.instance != null)
        {
            GetPhoneMoneyStartView.instance.ResetClickType();
            GetPhoneMoneyStartView.instance.ShowView();
        }
    }
}
