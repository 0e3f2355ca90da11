/*
 * Shows the rewards of a lottery draw. Refresh, the entry point, adds the rewards to the inventory
 * at once and then presents them. A single reward appears alone, while several are spawned one by
 * one into a five-column grid. If any reward has quality below 4, the grid is later replaced by
 * that item's 3D model. isClick keeps the retry buttons inert until the reveal ends, and OnUpdate
 * flips the hand sprites on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Howin;
using Joyment;


/// <summary>
/// lottery reward view.
/// this script is in lotteryReward prefab, control all the reward after gacha.
/// </summary>
public class LotteryRewardView : BaseTweenView {
	public const string Name = "LotteryRewardView";

	public float VertixGap = 100f;
	public float HorizonGap = 100f;
	public float acce = 0.01f;
	public float TimeStartGap = 0.3f;
	public GameObject[] rewardObject;
	public static LotteryRewardView instance;
	public List<ItemUI> rewardItems;//with count incluede

	public GameObject itemPrefab;
	private bool isSuper;
	public Transform rewardParent;

	private List<LotteryItem> rewardContainer;

	public UIAtlas common;
	public UIAtlas head;

	public GameObject superButton;
	public GameObject normalButton;

	private bool isClick = true;


	private int showItemId = -1;

	public UISprite titleSprite;
	private void Awake () {
		instance = this;
	} 

	public Vector3 normalRewardShowPos;
	public float showItemPanelDelayTime;
	//中间模块显示信息
	public Transform modelTrans;
	public Transform weaponModelTrans;
	public float modelScaleSize;
	public float modelForwardDistance;
	public float weaponModelScale;
	private string modelAniName = "";
	
	private Vector3 itemPosition;
	private Vector3 itemScale;

	/// <summary>
	/// Refresh the specified reward.
	/// 外部调用方法，负责显示奖品界面
	/// </summary>
	/// <param name="reward">Reward.</param>
	public void Refresh(List<ItemUI> reward){
		
		rewardContainer = new List<LotteryItem> ();
		rewardItems = reward;
		// Two or more rewards switch to grid mode, which hides the title and the normal button.
		if (rewardItems.Count > 1) {
			isSuper = true;
		}
		else {
			isSuper = false;
		}

		titleSprite.gameObject.SetActive( !isSuper);

		normalButton.SetActive(!isSuper);

		ShowRmbAdvance();
	
		ShowReward ();
		AddReward (rewardItems);
	}

	//添加道具实际方法
	private void AddReward(List<ItemUI> rewards){
		string tip = "";
		for (int i = 0; i < rewards.Count; i++) {
			Item item = DataItemCenter.GetItem (rewards [i].itemId);
			if(DataItemCenter.CheckItemTag(item.itemId,"fragment")){
				UILocalData.SetNewFragment(item.itemId,rewards [i].count);
			}
			// Items are granted here, before any animation, so closing early still keeps them.
			ItemManager.instance.AddItem (rewards [i].itemId, rewards [i].count);
			tip = tip + "" +item.name + "+"  + rewards [i].count + "\n";
		}
	}

	//显示奖品物品方法
	private void ShowReward(){

		if(!isSuper) {
			// The single reward starts at scale 0.1 at normalRewardShowPos, and ShowClick then
			// unlocks clicks after half a second.
			GameObject rewardObj = Instantiate(itemPrefab,rewardParent.position,Quaternion.identity) as GameObject;
			rewardObj.transform.parent = rewardParent;
			rewardObj.transform.localPosition = normalRewardShowPos;
			rewardObj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);	
			rewardObj.name = "reward";

			LotteryItem rewardItem = rewardObj.GetComponent<LotteryItem> ();

			rewardContainer.Add (rewardItem);

			rewardItem.InitItem(rewardItems [0],0,0);
			StartCoroutine("ShowClick");
		}
		else{
			StartCoroutine("ShowRewardList");
		}
		// LotteryView is refreshed in both modes right after the reveal starts.
		LotteryView.instance.Refresh();
	}

	private IEnumerator ShowClick(){
		
		yield return new WaitForSeconds(0.5f);
		isClick = false;
	}
	
	private IEnumerator ShowRewardList(){

		showItemId = -1;
		//伪排序
		for (int i = 0; i < rewardItems.Count; i++) {
			if(DataItemCenter.GetItem(rewardItems[i].itemId).quality < 4) {
				showItemId = rewardItems[i].itemId;
			}
		}
		for (int i = 0; i < rewardItems.Count; i++) {
			//添加动画集合
			ShowRewardItem(rewardItems[i],i);
			// Waits acce seconds between items, so ten items take about ten times acce to appear.
			yield return new WaitForSeconds(acce);
			
			
		}
		// With a featured item, the grid is later cleared and its model is shown; otherwise the
		// super button appears straight away.
		if(showItemId != -1){
			Invoke("ShowSItemPanel", showItemPanelDelayTime);
		}
		else{
			superButton.SetActive(true);
		}
		isClick = false;
	}
	
	public void ShowSItemPanel(){
		HideRewards();
		superButton.SetActive(true);
		
		CheckModelIcon(showItemId);
		
		titleSprite.gameObject.SetActive(true);
	}
	
	//隐藏模块奖励
	private void HideRewards() {
		// Empties rewardContainer from the end, destroying each item's object, or just dropping
		// the entry when its object is gone.
		while(rewardContainer.Count > 0) {
			if(rewardContainer[rewardContainer.Count - 1].gameObject != null) {
				GameObject rewardObj = rewardContainer[rewardContainer.Count - 1].gameObject;
				rewardContainer.RemoveAt(rewardContainer.Count - 1);
				Destroy(rewardObj);
			}
			else {
				rewardContainer.RemoveAt(rewardContainer.Count - 1);
			}
		}
	}
	//显示模块
	private void CheckModelIcon(int _itemId){
		Transform model;
		
		// Only the avatar, snowboard and weapon tags create a model, and each branch sets
		// modelAniName before ModelPlayAni reads it.
		if(DataItemCenter.CheckItemTag(_itemId,"avatar")){
			DataRoleVO roleVO = DataCenter.GetDataRole( _itemId);
			modelAniName = roleVO.UIAniDefault;
			model = SetIconModelTrans( CreatIconModel( roleVO.prefab ) );
			ModelPlayAni(model.gameObject);
		}
		else if(DataItemCenter.CheckItemTag(_itemId,"snowboard")){
			DataSnowboardVO snowboardVO = DataCenter.GetDataSnowboard(_itemId);
			modelAniName = snowboardVO.UIAniDefault;
			model =SetIconModelTrans( CreatIconModel( snowboardVO.prefab ) );
			ModelPlayAni(model.gameObject);
		}
		else if(DataItemCenter.CheckItemTag(_itemId ,"weapon")){
			DataWeaponVO weaponVO = DataCenter.GetDataWeapon(_itemId);
			modelAniName = weaponVO.UIAniDefault;
			model = SetIconModelTrans(CreatIconModel( weaponVO.prefab) , true);
			ModelPlayAni(model.gameObject);
		}
	} 


	//创建新模型
	private GameObject CreatIconModel(string _prefabName){
		// The prefab is loaded from Resources under the UI folder, by the name the data gives.
		return (GameObject) GameObject.Instantiate( Resources.Load("UI/" + _prefabName));
	}
	
	//模型缩放和位置设置
	private Transform SetIconModelTrans(GameObject _model ,bool isWeapon = false){
		Transform trans = _model.transform;

		// Weapons hang under their own parent with weaponModelScale, and every model then sits
		// modelForwardDistance forward of its parent.
		if(!isWeapon){
			trans.parent = modelTrans;
			trans.localScale = Vector3.one * modelScaleSize;
		}
		else{
			trans.parent = weaponModelTrans;
			trans.localScale = Vector3.one * weaponModelScale;
		}
		trans.localPosition = Vector3.zero + Vector3.forward * modelForwardDistance;		
		
		return trans;
	}

	//播放动画
	private void ModelPlayAni(GameObject _model){
		// Enables the animator if needed, then plays modelAniName on layer 0 from its start.
		if(!_model.GetComponent<UIModelAnimator>().GetAni().enabled)
			_model.GetComponent<UIModelAnimator>().GetAni().enabled = true;
		_model.GetComponent<UIModelAnimator>().GetAni().Play(modelAniName, 0, 0f);
	}
	
	//实例化prefab
	private void ShowRewardItem(ItemUI item,int i) {
		if(isSuper){
			// Grid layout: the column i%5-2 runs from -2 to 2. With gaps of 100 and startPositionY
			// 0.5, item 7 lands at x 0, y -50.
			itemPosition = new Vector3((i%5-2)*HorizonGap,(startPositionY-i/5)*VertixGap, 0);
			itemScale = Vector3.one;
		}
		else{
			itemPosition =  Vector3.zero;
			itemScale = new Vector3(2, 2, 2);
		}
		GameObject rewardObj = Instantiate(itemPrefab,rewardParent.position,Quaternion.identity) as GameObject;
		rewardObj.transform.parent = rewardParent;
		rewardObj.transform.localPosition = itemPosition;
		rewardObj.name = "reward";
		
		LotteryItem rewardItem = rewardObj.GetComponent<LotteryItem> ();
		
		rewardContainer.Add (rewardItem);
		
		// Grid items are set up with 1, 1, where the single reward uses 0, 0.
		rewardItem.InitItem(item,1, 1);
	}

	public float startPositionY = 0.5f;

	public void OnClose(){
		LotteryView.instance.Refresh();
		LotteryView.instance.isHandChange = true;
		UIManager.CloseView(Name);
	}
	
	public void Retry(){

		// isClick is cleared only at the end of the reveal, so Retry does nothing until then and
		// runs once per reveal.
		if(isClick)
			return;

		isClick = true;
		HideReward();
		OnClose();
		// The new draw matches the current mode: super for a multi-reward result, normal for a
		// single one.
		if (isSuper) {
			LotteryView.instance.OnSuperClick();
		} else {
			LotteryView.instance.OnNormalClick();
		}
	}

	public void RetrySuper(){

		if(isClick)
			return;
		
		isClick = true;
		HideReward();
		OnClose();
		LotteryView.instance.OnSuperClick();
	}
	
	private void HideReward() {
		for (int i = 0; i < rewardContainer.Count; i++) {
			Destroy (rewardContainer [i]);
		}
		rewardContainer = null;
	}

	protected override void OnBack() {
		OnClose();
	}

	//显示模块
	public UILabel superRmbLable;
	public UILabel normolRmbNormolLable;
	public UILabel normolRmbSupperLable;

	public void ShowRmbAdvance()
	{
		// Fills the three price labels with fixed amounts and their formats.
		UILocalData.SetButtonAdvanceTxt(superRmbLable, 140, "购买需要{0}钻石", true);
		UILocalData.SetButtonAdvanceTxt(normolRmbNormolLable, 2000, "购买需要{0}金币", true);
		UILocalData.SetButtonAdvanceTxt(normolRmbSupperLable, 140, "购买需要{0}钻石", true);
	}

	public float changeHandTime;
	private float curTime = 0;
	public UISprite[] handSprite;
	public string upHand;
	public string downHand;
	protected override void OnUpdate ()
	{
		base.OnUpdate();
		// Time accumulates each frame, and ChangeHand resets it through ref once it reaches
		// changeHandTime.
		curTime += Time.deltaTime;
		ChangeHand(ref curTime);
	}

	private void ChangeHand(ref float _curTime){
		if(_curTime < changeHandTime){
			return;
		}
		
		for (int i = 0; i < handSprite.Length; i++) {
			// Toggles each sprite: upHand becomes downHand, and any other name becomes upHand.
			// With changeHandTime 0.5 the sprites flip about twice a second.
			if(handSprite[i].spriteName == upHand){
				handSprite[i].spriteName =  downHand;
			}
			else{
				handSprite[i].spriteName = upHand;
			}
			handSprite[i].transform.parent.gameObject.SetActive(true);
		}
		_curTime = 0;
	}
}
