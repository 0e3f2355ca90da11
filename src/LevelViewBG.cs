/*
 * LevelViewBG only holds horizon movement values, moveWidth and a hidden moveScale, for other code
 * to read. LevelViewCupItem is one level showcase. InitView stores its level id, and a click opens
 * a CupView for that id. StartMove replays the CupModel animation and then, by timed Invoke,
 * advances PushManager and shows the slide-down particle.
 */
using UnityEngine;
using Joyment;
using Howin;



//这个类是为了 在橱窗的时候  地平线能移动的效果
public class LevelViewBG : MonoBehaviour {
	public float moveWidth = 0;
	//移动倍率
	[HideInInspector]
	public float moveScale = 0;
}
	
//关卡界面 橱窗 对象  每个橱窗都有个自己的ID
public class LevelViewCupItem : MonoBehaviour {
	private int levelId = 0;

	//橱窗动画
	public Animator ani;

	//召唤橱窗 与 推出橱窗 的时间间隔
	public float ShowPushDalayTime = 2;
	public float ShowParticleDalayTime = 1;

	public int separateCount = 5;

    public void InitView(int levelIdVal) {
		levelId = levelIdVal;
	}

	//获得ID
	public int GetLevelId() {
        return levelId;
    }

	//橱窗被选定触发方法
    public void OnClickCup() {
		// Ignores the click when push clicks are blocked and the cup is not touchable, or while a
		// CupView instance exists.
		if(LevelView.instance.IsNoneClick(LevelViewClickType.Push) &&  !LevelView.instance.isCupCanTouch) return;
		if(CupView.instance != null) return;

		GameObject cup = UIManager.OpenView("CupView", "LevelView");
		cup.GetComponent<CupView>().Initialization(levelId);
		
		Debug.Log("LevelViewCupItem " + levelId);
    } 

	//开始移动橱窗
	public void StartMove() {
        CupModel.instance.StarPlayAnim(false);
        CupModel.instance.StarPlayAnim(true);
        // Invoke finds methods by their string name, so renaming NextPush or ShowCupParticle stops
        // them from running without any error.
        Invoke("NextPush", ShowPushDalayTime);
		Invoke("ShowCupParticle", ShowParticleDalayTime);
	}

	//推出下个橱窗
	public void NextPush() {
		PushManager.NextPush();
    }
	//显示橱窗滑下特效
	public void ShowCupParticle()
	{
		if(ani.gameObject.GetComponent<CupModel>()!=null)
        {
            if (ani.gameObject.GetComponent<CupModel>().cupDownParticle != null)
            {
                ani.gameObject.GetComponent<CupModel>().ShowDownParticle();
            }
        }
    }
	//橱窗特效隐藏
    public void Hide()
    {
        ani.gameObject.GetComponent<CupModel>().HideParticle();
    } 
}
