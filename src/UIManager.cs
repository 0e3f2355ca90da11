/*
 * Keeps a stack of UI views opened by name from the prefabs in viewList, and shows pooled alert
 * tips above them. The static OpenView, CloseView and lookup methods all go through the single
 * instance set in Awake and its openList, where the last entry is the top view. Opening a view
 * puts it 100 depth above the current top view and moves alertPanel 100 above that, so alerts
 * always cover the newest view. Escape sends a back click to the top view. Start registers the
 * manager with JoymengManager, opens initView and hands this object to the alert pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour,UIInf,IHowinPoolCreat<AlertItem> {
	
	[HideInInspector]
	public Camera uiCamera;
	public bool isInitView = true;
	public string initView;
	public GameObject[] viewList;


	/// <summary>
	/// Set in Awake; every static method except ShowAlert uses it without a null check, so they
	/// need a live manager.
	/// </summary>
	public static UIManager instance;

	/// <summary>
	/// Views in the order they were opened; names are compared with the view name, which
	/// OpenViewSelf sets to the requested name.
	/// </summary>
	private List<GameObject> openList = new List<GameObject>();

	private HowinPoolEasy<AlertItem> alertPool = new HowinPoolEasy<AlertItem>();
	public GameObject alertObj;
	public UIPanel alertPanel;
	

	void Awake() {
		instance = this;
		uiCamera = GetComponent<Camera>();
	}

	void Start () {

		JoymengManager.instance.RegisterUIInf(this);

		// A null initView is skipped, but an empty string still goes to OpenViewSelf, which then
		// logs that no prefab matched.
		if(isInitView && initView != null) {
			OpenViewSelf(initView,"None");
		}

		alertPool.SetPoolCreat(this);
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape acts on the top view only, and that view needs a BaseUIView component.
			GameObject obj = GetFirstView();
			if(obj != null) {
				BaseUIView view = obj.GetComponent<BaseUIView>();
				view.OnClickBack();
			}
		}
		else if(Input.GetKeyDown(KeyCode.Home) ) {
			Application.Quit();
		}
	}

	public static GameObject OpenView(string nameStr,string fromView) {
		return instance.OpenViewSelf(nameStr,fromView);
	}
	
	/// <summary>
	/// An already open view with the same name is returned as is, so opening twice never creates a
	/// duplicate or changes its depth.
	/// </summary>
	GameObject OpenViewSelf(string nameStr,string fromView) {
		
		GameObject obj = FindOpenView(nameStr);
		if(obj != null) {
			return obj;
		}
		
		for(int i=0;i<viewList.Length;i++) {
			
			if(viewList[i].name.Equals(nameStr)) {
				GameObject viewObj = (GameObject)GameObject.Instantiate(viewList[i]);
				viewObj.name = nameStr;
				viewObj.transform.parent = transform;
				viewObj.transform.localPosition = Vector3.zero;
				viewObj.transform.localRotation = Quaternion.identity;
				viewObj.transform.localScale = Vector3.one;
				int depth = 0;
				if(openList.Count > 0) {
					// Depth example: if the top view's UIPanel has depth 100, the new view gets
					// 200 and alertPanel gets 300; with nothing open they are 0 and 100. The top
					// view must have a UIPanel.
					depth = openList[openList.Count - 1].GetComponent<UIPanel>().depth + 100;
				}
				BaseTweenView tweenView = viewObj.GetComponent<BaseTweenView>();
				if(tweenView) {
					tweenView.SetTweenViewInit(depth,fromView);
				}
				if(alertPanel != null) {
					alertPanel.depth = depth + 100;
				}
				openList.Add(viewObj);
				return viewObj;
			}
		}
		Debug.Log("OpenView  " + nameStr + " , At 'viewList' Not Find");
		return null;
	}
	

	/// <summary>
	/// Only the first view with a matching name is removed and destroyed; an unknown name does
	/// nothing.
	/// </summary>
	public static void CloseView(string nameStr) {
		List<GameObject> list = instance.openList;
		for(int i=0;i<list.Count;i++) {
			if(list[i].name.Equals(nameStr)) {
				
				GameObject obj = list[i];
				list.RemoveAt(i);
				Destroy(obj);
				return;
			}
		}
	}

	public static GameObject FindOpenView(string nameStr) {
		List<GameObject> list = instance.openList;
		for(int i=0;i<list.Count;i++) {
			if(list[i].name.Equals(nameStr)) {
				return list[i];
			}
		}
		return null;
	}


	public static bool CheckOpenView(string nameStr) {
		List<GameObject> list = instance.openList;
		for(int i=0;i<list.Count;i++) {
			if(list[i].name.Equals(nameStr)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Despite the name, this returns the newest view, the top of the stack.
	/// </summary>
	public static GameObject GetFirstView() {
		List<GameObject> list = instance.openList;
		if(list.Count > 0) {
			return list[list.Count - 1];
		}
		return null;
	}

	public static void ShowAlert(string alert) {
		if(instance) {
			instance.ShowAlertTip(alert);
		}
	}

	/// <summary>
	/// Pool factory: each new tip is a copy of alertObj parented under alertPanel, so it shares
	/// that panel's depth.
	/// </summary>
	public AlertItem CreatItem() {
		Transform tip = ((GameObject)Instantiate(alertObj)).transform;
		tip.parent = alertPanel.transform;
		tip.localScale = Vector3.one;
		return tip.GetComponent<AlertItem>();
	}
	/// <summary>
	/// The item goes back to the pool first and is then deactivated; ShowAlertTip reactivates it
	/// after taking it out.
	/// </summary>
	public void HideAlert(AlertItem item) {
		alertPool.HideItem(item );
		item.gameObject.SetActive(false);
	}
	public void ShowAlertTip(string message) {
		AlertItem item = alertPool.ShowItem();
		item.gameObject.SetActive(true);
		item.showTip(message);
	}
	#region UI相关接口禁用要求
	/// <summary>
	/// These interface members are left empty and getPanel always returns null.
	/// </summary>
	public void ShowPanel (string panelName, int depth = 0)
	{
		
	}
	public GameObject getPanel(string panelName){
		return null;
	}
	public void showNotePanel(NOTE_FROM from,NOTE_REASON reason,string data = ""){
	}
	public void CallPush(string callType, string[] list){
	}
	#endregion
	/// <summary>
	/// true opens the view with "None" as its origin, false closes it.
	/// </summary>
	void ViewControl(string nameStr,bool bln) {
		if(bln) {
			OpenView(nameStr,"None");
		}
		else {
			CloseView(nameStr);
		}
	}
}
