/*
 * Runs the pre-match sequence: a three-second tip showing the current level's win condition, then
 * a countdown drawn with the sprites n_3 to n_0, each shown for 1.2 seconds. ShowLevelTip starts
 * the tip, UpdateLevelTip hides it and calls ShowTime, and UdpateTimeTween steps TimeTweenEnd on
 * real time. At n_0 the game view is shown, the game unpaused and VersusStartEnd called; one step
 * later the view closes itself through UIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusStartView : BaseTweenView {

	public static VersusStartView instance ;
	
	/// <summary>
	/// Seconds left on the condition tip; -1 or 0 means no tip is running.
	/// </summary>
	float levelTipTime = -1;
	public UISprite timeSpr ;
	public TweenScale timeTweenScale;
	public TweenAlpha timeTweenAlpha;
	public GameObject timeObj;
	
	/// <summary>
	/// Real time of the last countdown step; -1 means the countdown is stopped.
	/// </summary>
	float timeTimeCurr = -1;
	int timeNum = -1;
	public GameObject blackObj;
	TweenAlpha blackTween;
	void Awake(){
		instance = this;
		// The number sprite stays hidden until the first countdown tween fades it in.
		timeSpr.alpha = 0;
		blackTween = blackObj.GetComponent<TweenAlpha>();
	}
	public void ShowBlack(bool isFront, float duration)
	{
		// A zero duration hides the black overlay at once instead of tweening it.
		if(duration == 0)
		{
			blackObj.SetActive(false);
		}else
		{
			blackObj.SetActive(true);
			blackTween.duration = duration;
			if(isFront)
				blackTween.PlayForward();
			else
				blackTween.PlayReverse();
		}
	}
	public void ShowLevelTip()
	{
		levelTipTime = 3;
		DataLevelVO vo = DataCenter.GetDataLevel (GameDataManager.getVali(G_DataType.LEVEL_NUM, false), PortMgr.portGame.LevelGetLevelGameType());
		// Each level type shows its own condition entry and its first star value: COMMON 0, BOSS
		// 1, HIGHSCORE 2, FRUIT 3, MARBLE 4, TOWER 5 and KILL 6, so m_conditionsList needs at
		// least seven entries; other types show nothing.
		switch (vo.levelType)
		{
		case LevelType.LEVELTYPE_HIGHSCORE:
			m_conditionsList[2].SetActive(true);
			UINum conditionNum2 = m_conditionsList[2].GetComponentInChildren<UINum>();
			conditionNum2.SetValue(vo.StarValue()[0]);
			break;
		case LevelType.LEVELTYPE_BOSS:
			m_conditionsList [1].SetActive (true);
			UINum conditionNum1 = m_conditionsList [1].GetComponentInChildren<UINum> ();
			conditionNum1.SetValue (vo.StarValue () [0]);
			break;
		case LevelType.LEVELTYPE_COMMON:
			m_conditionsList[0].SetActive(true);
			UINum conditionNum0 = m_conditionsList[0].GetComponentInChildren<UINum>();
			conditionNum0.SetValue(vo.StarValue()[0]);
			break;
		case LevelType.LEVELTYPE_FRUIT:
			m_conditionsList [3].SetActive (true);
			UINum conditionNum3 = m_conditionsList [3].GetComponentInChildren<UINum> ();
			conditionNum3.SetValue (vo.StarValue () [0]);
			// Star types not listed keep the fruit icon's current sprite.
			switch (vo.starType) {
			case LevelStarType.LEVELSTARTYPE_COIN:
				m_fruit.spriteName="JinBi";
				break;
			case LevelStarType.LEVELSTARTYPE_BANANA:
				m_fruit.spriteName="banana" ;
				break;
			case LevelStarType.LEVELSTARTYPE_PINEAPPLE:
				m_fruit.spriteName="pineapple" ;
				break;
			case LevelStarType.LEVELSTARTYPE_STRAWBERRY:
				m_fruit.spriteName="strawberry" ;
				break;
			}
			
			break;
		case LevelType.LEVELTYPE_KILL:
			m_conditionsList[6].SetActive(true);
			UINum conditionNum6 = m_conditionsList[6].GetComponentInChildren<UINum>();
			conditionNum6.SetValue(vo.StarValue()[0]);
			switch (vo.starType) {
			case LevelStarType.LEVELSTARTYPE_KILL:
				jiShaIcon.spriteName="PingMin";
				break;
			}

			break;
		case LevelType.LEVELTYPE_MARBLE:
			m_conditionsList[4].SetActive(true);
			UINum conditionNum4 = m_conditionsList[4].GetComponentInChildren<UINum>();
			conditionNum4.SetValue(vo.StarValue()[0]);
			break;
		case LevelType.LEVELTYPE_TOWER:
			m_conditionsList[5].SetActive(true);
			UINum conditionNum5 = m_conditionsList[5].GetComponentInChildren<UINum>();
			conditionNum5.SetValue(vo.StarValue()[0]);
			break;
		}
	}

	void UpdateLevelTip()
	{
		if(levelTipTime <= 0) {
			return;
		}
		
		// deltaTime follows the time scale, so this tip does not count down while time is scaled
		// to zero.
		levelTipTime -= Time.deltaTime;
		if(levelTipTime <= 0) {
			levelTipTime = -1;
			foreach(GameObject obj in m_conditionsList) {
				obj.SetActive(false);
			}
			ShowTime();

		}
	}

	public void ShowTime()
	{
		timeObj.SetActive(true);
	
		// Set to 4 because TimeTweenEnd decrements first, so the first sprite shown is n_3.
		timeNum = 4;
		timeTimeCurr = Time.realtimeSinceStartup;
		TimeTweenEnd();
		
	}
	
	protected override void OnUpdate ()
	{
		UpdateLevelTip();
		UdpateTimeTween();	
	}
	
	void TimeTweenEnd()
	{
		timeNum --;
		// Timeline: n_3 at 0 s, n_2 at 1.2 s, n_1 at 2.4 s, n_0 with game start at 3.6 s, and at
		// 4.8 s timeNum reaches -1 and the default branch closes the view and stops the timer.
		switch(timeNum)
		{
		case 0:
            // Case 0 starts play but then falls through to the sprite update below, so n_0 is
            // still shown for one step.
            GameView.instance.ShowViewNow ();
            PortMgr.portGame.PauseManager_SetPause (false);
			PortMgr.portSound.PlayGui(SndIdInGame.COM_SHOW_02);
			PortMgr.portGame.VersusStartEnd();
			break;
		case 1:
			PortMgr.portSound.PlayGui(SndIdInGame.COM_SHOW_04);
			break;
		case 2:
			PortMgr.portSound.PlayGui(SndIdInGame.COM_SHOW_03);
			break;
		case 3:
			PortMgr.portSound.PlayGui(SndIdInGame.COM_SHOW_05);
			break;
		default:
            GameView.instance.PauseButtonEnable ();
            PortMgr.portGame.PauseManager_SetPause (false);
			UIManager.CloseView("VersusStartView");
			timeTimeCurr = -1;
			return;
		}
		timeSpr.spriteName = "n_" + timeNum;
		timeTweenAlpha.ResetToBeginning();
		timeTweenScale.ResetToBeginning();
		timeTweenAlpha.PlayForward();
		timeTweenScale.PlayForward();
		
	}
	
	void UdpateTimeTween()
	{
		if(timeTimeCurr >= 0){
			// Real time keeps the countdown running while the game is paused.
			if(Time.realtimeSinceStartup - timeTimeCurr > 1.2f)
			{
				// Adding 1.2 instead of resetting to now keeps steps on a fixed 1.2 s grid even
				// when a frame runs late.
				timeTimeCurr += 1.2f;
				TimeTweenEnd();
				
			}
			
		}
	}
	public UISprite jiShaIcon ;
	public UISprite m_fruit;
	public List<GameObject> m_conditionsList;


}
