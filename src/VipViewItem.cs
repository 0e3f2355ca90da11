/*
 * One VIP tier page: reward icons and counts, text lines, an optional 3D model of the reward item
 * and a repeating countdown. VipView calls SetCurInfo to fill it, GetStartToShow to slide it from
 * the right to the middle, and GetStartToRemove to slide it to the left and mark it for
 * destruction. The countdown keeps its start time as a string in DataItemCenter, restarts it
 * whenever it runs out or a new item is shown, and is hidden from VIP level 3.
 */
using UnityEngine;
using System;

public class VipViewItem : MonoBehaviour {

	public UILabel[] vipLables;
	public UISprite[] vipGainSprite;
	public UILabel[] vipGainLable;
	public string _str = "×{0}";

	public Vector3 rightPos;
	public Vector3 middlePos;
	public Vector3 leftPos;
	public TweenPosition viewItemTwp;
	public Transform modelTrans;
	public Transform weaponModelTrans;
	/// <summary>
	/// Set only when sliding out, so ObjDestory destroys only the item that is leaving.
	/// </summary>
	private bool canDestroy = false;

	public float destoryInTime = 0.5f;
	public float modelScaleSize = 0;
	public float modelForwardDistance = 0;
	public float weaponModelScale = 0;
	private string modelAniName = "";

	/// <summary>
	/// VIP倒计时
	/// </summary>
	public UILabel virtualTimeLable;
	public string virtualTime = "剩余时间:{0}天{1}时{2}分{3}秒";
	public int virtualTimeCount = 0;
	/// <summary>
	/// Seconds counted since StartTimeCount last ran; added to lastTimeSecond to get time elapsed
	/// since the stored start.
	/// </summary>
	private float curVirtualTime = 0;
	private float lastTimeSecond = 0;
	private bool isVirtualTimeCanShow = true;
	public void SetCurInfo(DataDailyGiftItem[] _gainItem, string[] _infoStr, int _itemId = 0)
	{
	
		// The loop length comes from vipGainSprite, so _gainItem and vipGainLable need at least
		// that many entries.
		for (int i=0; i < vipGainSprite.Length; i++) {
			vipGainSprite[i].atlas = VipView.instance.GetAtlas(_gainItem[i].atlasName);
			vipGainSprite[i].spriteName = _gainItem[i].spriteName;
			vipGainLable[i].text = string.Format(_str, _gainItem[i].count);
		}
		int infoCount = _infoStr.Length;
		for (int i = 0; i < infoCount; i++) {
			vipLables[i].transform.parent.transform.gameObject.gameObject.SetActive(true);
			vipLables [i].text = _infoStr [i];
		}
		// Labels beyond the given text are hidden up to the number of gain items, so vipLables
		// must have at least _gainItem.Length entries.
		for (int i = infoCount; i < _gainItem.Length; i++) {
			vipLables[i].transform.parent.transform.gameObject.gameObject.SetActive(false);
		}
		
		// An id of 0 skips the model preview.
		if(_itemId != 0){
			CheckModelIcon(_itemId);
		}
		StartTimeCount();
	}

	public void GetStartToShow()
	{
		ShowPanel();
	}

	void ShowPanel()
	{
		viewItemTwp.from = rightPos;
		viewItemTwp.to = middlePos;
		viewItemTwp.ResetToBeginning();
		viewItemTwp.PlayForward();
		VipView.instance.SetCurHeadOfVip();
		// Showing a new item stores the current time as the countdown start, so each new tier page
		// starts a full period.
		SetRecordTime();
	}

	public void GetStartToRemove()
	{
		HidePanel();
	}

	void HidePanel()
	{
		canDestroy = true;
		viewItemTwp.from = middlePos;
		viewItemTwp.to = leftPos;
		viewItemTwp.ResetToBeginning();
		viewItemTwp.PlayForward();
		virtualTimeLable.gameObject.SetActive(false);
		isVirtualTimeCanShow = false;
	}

	/// <summary>
	/// Re-enables VipView's buy button and schedules ObjDestory after destoryInTime seconds.
	/// </summary>
	public void CanDestoryObj()
	{
		VipView.instance.ResetButton();
		Invoke("ObjDestory", destoryInTime);
	}

	void ObjDestory()
	{
		if(canDestroy)
			Destroy(gameObject);
	}

	#region modelIcon --> Genarate
	/// <summary>
	/// Only items tagged avatar, snowboard or weapon get a model; weapons go under weaponModelTrans
	/// with their own scale.
	/// </summary>
	void CheckModelIcon(int _itemId){
		if(DataItemCenter.CheckItemTag(_itemId,"avatar")){
			DataRoleVO curRole = DataCenter.GetDataRole(_itemId);;
			modelAniName = curRole.UIAniDefault;
			Transform modeltrans = SetIconModelTrans(CreatIconModel(curRole.prefab)); 
			ModelPlayAni(modeltrans.gameObject);
		}else if(DataItemCenter.CheckItemTag(_itemId,"snowboard")){
			DataSnowboardVO curSnowBoard = DataCenter.GetDataSnowboard(_itemId);;
			modelAniName = curSnowBoard.UIAniDefault;
			Transform modeltrans = SetIconModelTrans(CreatIconModel(curSnowBoard.prefab)); 
			ModelPlayAni(modeltrans.gameObject);
		}else if(DataItemCenter.CheckItemTag(_itemId,"weapon")){
			DataWeaponVO curWeapon = DataCenter.GetDataWeapon(_itemId);
			modelAniName = curWeapon.UIAniDefault;
			Transform modeltrans =  SetIconModelTrans(CreatIconModel(curWeapon.prefab),true);
			ModelPlayAni(modeltrans.gameObject);
		}
	}
	
	GameObject CreatIconModel(string _prefabName){
		// Loads the prefab from the Resources folder "UI/" plus the item's prefab name.
		return (GameObject) GameObject.Instantiate(Resources.Load("UI/" + _prefabName));
	}

	Transform SetIconModelTrans(GameObject _model, bool isWeapon = false){
		Transform trans = _model.transform;
		if(!isWeapon)
		{
			trans.parent = modelTrans; 
			trans.localScale = Vector3.one * modelScaleSize;
		}else{
			trans.parent = weaponModelTrans;
			trans.localScale = Vector3.one * weaponModelScale;
		}
		// Every model sits at the local origin, pushed forward by modelForwardDistance.
		trans.localPosition = Vector3.zero + Vector3.forward * modelForwardDistance;
		return trans;
	}

	void ModelPlayAni(GameObject _model){
		// Enables the animation component if needed, then plays modelAniName with both extra
		// arguments 0.
		if(!_model.GetComponent<UIModelAnimator>().GetAni().enabled)
			_model.GetComponent<UIModelAnimator>().GetAni().enabled = true;
		_model.GetComponent<UIModelAnimator>().GetAni().Play(modelAniName,0,0);
	}
	#endregion

	void Update()
	{
		CountVirtualTime();
	}
	#region --> VIP倒计时
	public void CountVirtualTime()
	{
		if(!isVirtualTimeCanShow)
			return;
		curVirtualTime += Time.deltaTime;
		// When the elapsed time reaches virtualTimeCount, the start is stored again and the
		// countdown begins a new period.
		if(lastTimeSecond + curVirtualTime >= virtualTimeCount)
		{
			curVirtualTime = 0;
			SetRecordTime();
			StartTimeCount();
		}else
		{
			// Remaining seconds split into days, hours, minutes and seconds; with virtualTimeCount
			// 90061 and nothing elapsed, 90061 gives 1 day, 3661 left gives 1 hour, 61 gives 1
			// minute and 1 second.
			int time = (int)(virtualTimeCount - (lastTimeSecond + curVirtualTime));
			int days = time / (24 * 3600);
			time-= days * 24 * 3600;
			
			int hours = time / 3600;
			time -= hours * 3600;
			
			int min = time/60;
			time -= min * 60;
			
			virtualTimeLable.text = string.Format(virtualTime,days, hours, min, time);
		}
	}
	void StartTimeCount()
	{
		// From level 3 the countdown stops and its label is hidden.
		if(DataItemCenter.GetItemCount (803)>2){
			isVirtualTimeCanShow = false;
			virtualTimeLable.gameObject.SetActive(false);
			  return;
		}
		string virtualTimeCurrntStr = DataItemCenter.GetVirtualTime("");
		DateTime CurVirtualTime;
		// With no stored start, the current time is stored and used, so elapsed time starts at 0.
		if(virtualTimeCurrntStr == "")
		{
			SetRecordTime();
			CurVirtualTime = DateTime.Now;
		}
		else
		{
			// The start was written with DateTime.ToString and is read back with DateTime.Parse,
			// both using the current culture's date format.
			CurVirtualTime = DateTime.Parse(virtualTimeCurrntStr);
		}
		TimeSpan TotalSeconds = DateTime.Now - CurVirtualTime;
		int tmpTimeSecond  = (int)TotalSeconds.TotalSeconds;
		lastTimeSecond = tmpTimeSecond;

	}

	void SetRecordTime()
	{
		 DataItemCenter.SetVirtualTime(DateTime.Now.ToString()); 
	}
	#endregion
}
