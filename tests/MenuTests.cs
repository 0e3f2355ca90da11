/*
 * Exercises the menu scene started from TheGame.Menu: the uid label, the pooled alert tip, the
 * loading view, the settings panel, help and about, the activity screen and quitting with Escape.
 * The constructor reloads the menu before every test. The last test runs the game twice against
 * one data folder, so that a setting saved by the first run is seen by the second.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Screens;

/// <summary>The menu scene: the first view, alerts, loading bar, settings, back, activity.</summary>
public class MenuTests
{
    public MenuTests()
    {
        // xUnit creates a new instance per test, so each test starts with a freshly loaded menu.
        TheGame.Menu();
    }


    [Fact]
    public void MenuComesUpWithTheUidFromTheSdk()
    {
        // The server answer is set before the menu loads, so the uid reaches the label; finally
        // resets it so that later tests do not get this uid.
        TheGame.Server("uid=4321\n");
        try
        {
            TheGame.Menu();
            Assert.Equal("MenuView", UIManager.GetFirstView().name);
            Assert.Equal("ID: 4321", View<MenuView>("MenuView").uid.text);
        }
        finally { TheGame.Server(""); }
    }

    [Fact]
    public void AlertTipsShowThenReturnToThePool()
    {
        UIManager.ShowAlert("first");
        AlertTip tip = UIManager.instance.GetComponentInChildren<AlertTip>();
        Assert.Equal("first", tip.tipLab.text);
        // The tip hides itself by 90 frames; the next alert shows that same component again, with
        // the new text.
        EngineHost.Frames(90);
        Assert.False(tip.gameObject.activeSelf);
        UIManager.ShowAlert("second");
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("second", tip.tipLab.text);
    }

    [Fact]
    public void LoadingViewShowsATipAndFillsItsBar()
    {
        // One frame in, the tip is one of the view's own list; the bar grows over the next 10
        // frames, and by 50 frames the menu is loaded.
        Loader.GotoMenu();
        EngineHost.Frame();
        MainLoadingView loading = Object.FindObjectOfType<MainLoadingView>();
        Assert.Contains(loading.tipLab.text, loading.tipList);
        int before = loading.bar.width;
        EngineHost.Frames(10);
        Assert.True(loading.bar.width > before);
        EngineHost.Frames(40);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsToggleSoundAndInput()
    {
        MenuView menu = View<MenuView>("MenuView");
        Assert.DoesNotContain("soundButton", Program.State());
        menu.OnSettingClick();
        EngineHost.Frames(40);
        Assert.True(menu.isSettingOpen);
        Assert.Contains("soundButton", Program.State());
        float volume = PortMgr.portSound.GetMusicVolume();
        // Sound toggles between volume v and 1 - v for music and effects alike, stored as an int:
        // from 1 it goes to 0, stored 0, and soundOpen shows only when v was 0. The second click
        // restores v.
        menu.OnClickSound();
        Assert.Equal(1 - volume, PortMgr.portSound.GetMusicVolume());
        Assert.Equal(1 - volume, PortMgr.portSound.GetFxVolume());
        Assert.Equal((int)(1 - volume), DataItemCenter.GetGameVolume());
        Assert.Equal(volume == 0, menu.soundOpen.activeSelf);
        menu.OnClickSound();
        bool gravity = menu.isGravity;
        // Input toggles the gravity mode, and inputGravity shows the new state.
        menu.OnClickInput();
        Assert.Equal(!gravity, menu.inputGravity.activeSelf);
        menu.OnSettingClick();
        EngineHost.Frames(40);
        Assert.False(menu.isSettingOpen);
        Assert.DoesNotContain("soundButton", Program.State());
    }

    [Fact]
    public void HelpAndAboutOpenAndCloseWithBack()
    {
        MenuView menu = View<MenuView>("MenuView");
        menu.OnClickAbout();
        Assert.Equal("客服电话：暂无", View<AboutView>("AboutView").content.text);
        // Escape closes the top child view after 2 frames: about first, then help, which returns
        // to the menu.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frames(2);
        Assert.False(UIManager.CheckOpenView("AboutView"));
        menu.OnClickHelp();
        Assert.Equal("HelpView", UIManager.GetFirstView().name);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frames(2);
        Assert.Equal("MenuView", UIManager.GetFirstView().name);
    }

    [Fact]
    public void ActivityViewClosesToTheMenuAndReportsNoServer()
    {
        // The menu is closed first because ActivityView opens with MenuView as the view to return
        // to.
        UIManager.CloseView("MenuView");
        ActivityView activity = UIManager.OpenView("ActivityView", "MenuView").GetComponent<ActivityView>();
        // The new-activity button raises an alert containing the data-error text.
        activity.OnNewActivityClick();
        Assert.Contains("数据异常", UIManager.instance.GetComponentInChildren<AlertTip>().tipLab.text);
        activity.OnExchangeClick();
        Assert.Equal("ExchangeView", UIManager.GetFirstView().name);
        UIManager.GetFirstView().GetComponent<MenuChildView>().OnClose();
        Assert.Equal("MenuView", UIManager.GetFirstView().name);
        UIManager.CloseView("MenuView");
        UIManager.OpenView("ActivityView", "MenuView").GetComponent<ActivityView>().OnLotteryClick();
        Assert.Equal("LotteryView", UIManager.GetFirstView().name);
        UIManager.CloseView("LotteryView");
        UIManager.OpenView("ActivityView", "MenuView").GetComponent<ActivityView>().OnClose();
        Assert.Equal("MenuView", UIManager.GetFirstView().name);
    }

    [Fact]
    public void BackOnTheMenuEndsTheProgramAndTheSoundSettingStays()
    {
        string dir = Path.Combine(TheGame.DataDir, "restart");
        // The first run toggles sound and presses Escape on the menu, which ends the program
        // ("bye") without reloading the menu. The second run, in the same folder, opens settings
        // and finds the sound state the first run saved.
        string first = TheGame.Run(dir, "click MenuView OnClickSound", "key Escape", "state");
        Assert.Contains("bye", first);
        Assert.DoesNotContain("scene Menu", first);
        string second = TheGame.Run(dir, "click MenuView OnSettingClick", "frames 40", "state", "quit");
        Assert.Contains("soundClose", second);
        Assert.DoesNotContain("soundOpen", second);
    }
}
