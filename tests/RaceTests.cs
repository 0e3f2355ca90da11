using UnityEngine;
using Xunit;

/// <summary>The race: countdown, driving, HUD, pickups, obstacles, triggers, end.</summary>
public class RaceTests
{
    static PlayerAvatar Player { get { return CharHelper.GetAvatar(); } }

    [Fact]
    public void TheCountdownShowsTheGoalThenStartsTheRace()
    {
        TheGame.Race(1);
        Assert.True(UIManager.CheckOpenView("CameraVersusStartView"));
        Assert.True(PauseManager.Pause);
        PortMgr.portGame.CameraVersusStartSetSkip();
        EngineHost.Frame();
        VersusStartView start = UIManager.FindOpenView("VersusStartView").GetComponent<VersusStartView>();
        GameObject goal = start.m_conditionsList[3];
        Assert.True(goal.activeSelf);
        Assert.Equal("num_1", goal.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal("JinBi", start.m_fruit.spriteName);
        EngineHost.Frames(95);
        Assert.False(goal.activeSelf);
        Assert.Equal("n_3", start.timeSpr.spriteName);
        Assert.True(PauseManager.Pause);
        EngineHost.Frames(110);
        Assert.Equal(VersusState.versus, VersusMgr.instance.GetState());
        Assert.False(PauseManager.Pause);
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("VersusStartView"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void KeysSteerAndJumpWhileTheBoardSpeedsUpToItsMaximum()
    {
        TheGame.Race(2);
        TheGame.Go();
        EngineHost.Frames(150);
        Assert.Equal(Player.physics.GetEngineSpeedMax(), Player.physics.GetEngineSpeed(), 2);
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        EngineHost.PressKey(KeyCode.A);
        EngineHost.HoldKey(KeyCode.A, true);
        EngineHost.Frames(10);
        EngineHost.HoldKey(KeyCode.A, false);
        Assert.True(Player.trans.position.x < -1);
        EngineHost.PressKey(KeyCode.W);
        EngineHost.Frames(3);
        Assert.Equal(ActionCode.Jumping, Player.avatarStateMachine.GetCurrentState());
        Assert.True(Player.trans.position.y > 0);
        EngineHost.Frames(60);
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        Assert.True(Player.flags.travelledDistance > 100);
    }
}
