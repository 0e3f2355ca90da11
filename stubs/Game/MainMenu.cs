// Stand-ins for the 3D menu scene (the character on the menu, its camera and animations; not the
// game's code): nothing is shown. The menu character keeps the role, board, weapon and animation
// it was told to show, and the selection camera opens the selection screen when it arrives. A board
// change ends at once and gives the selection screen its tabs back (PortUI.SetClickable).
using System.Collections;
using UnityEngine;

public enum FromType { Nomal }

public class MainMenuPlayer : MonoBehaviour
{
    public static MainMenuPlayer instance;

    public Transform snowboard;
    public int playerId;
    public int snowboardId;
    public int weaponIndex = -1;
    public int animPanelIndex;
    public string anim = "";
    public bool duiZhangShown;
    public string randomPlayerTab = "";

    void Awake()
    {
        instance = this;
        if (snowboard == null) snowboard = transform;
    }

    public void ShowPlayerDuiZhang(bool bl) { duiZhangShown = bl; }
    public void SetPlayAnimPanelIndex(int index) { animPanelIndex = index; }
    public void DestroyWeapon(FromType from) { weaponIndex = -1; }
    public void ResetWeapon(int index) { weaponIndex = index; }
    public IEnumerator MoveFront(int step) { anim = "MoveFront"; yield break; }
    public void MoveBack() { anim = "MoveBack"; }
    public void SnowboardMoveBackward() { }
    public void SnowboardMoveForward() { }
    public void SetPlayerAction(int avatarId) { playerId = avatarId; }
    public void SetPlayerAnim(string animName) { anim = animName; }
    public void ChangeSnowboard(int id) { snowboardId = id; ((PortUI)PortMgr.portUI).SetClickable(true); }
    public void ChangeSlideBoard(int id) { snowboardId = id; }
    public void ChangePlayer(int id) { playerId = id; }
    public int GetAutoSelectTab() { return DataItemCenter.GetAutoSelectTab(); }
    public void SetRandomPlayerTab(string tabIndName) { randomPlayerTab = tabIndName; }
    public void MovieStop() { anim = ""; }
    public void PlayeDown() { anim = "Down"; }
    public void GotoStop() { anim = "Stop"; }
}

public class MainMenuPlayerMove : MonoBehaviour
{
    public static MainMenuPlayerMove instance;
    public bool moving = true;

    void Awake() { instance = this; }
    public void StopMove() { moving = false; }
}

public class MainPlayerSelect : MonoBehaviour
{
    public static MainPlayerSelect instance;
    public bool upgradeCamera;

    void Awake() { instance = this; }

    public void SelectPlayer()
    {
        UIManager.OpenView("SelectView", "MenuView");
    }

    public void BackMenu()
    {
        UIManager.OpenView("MenuView", "SelectView");
    }

    public void CameraUpgradeEnter() { upgradeCamera = true; }
    public void CameraUpgradeOut() { upgradeCamera = false; }
}
