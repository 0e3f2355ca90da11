using System;
using System.Collections.Generic;
using UnityEngine;
using Joyment;
using Howin;
using GameEvent;

[System.Serializable]
public class LevelViewItemModel {
	/// <summary>
	/// modelList is a single object that the LevelViewItem materials are applied to, despite its
	/// name.
	/// </summary>
	public GameObject modelList;
	public GameObject[] childModelList;
	/// <summary>
	/// These must line up index-for-index with childModelList.
	/// </summary>
	public Material[] LockMat;
	public Material[] UnLockMat;
}


/// <summary>
/// level view item site.
/// 一个关卡都有一套上面的设置，包括   关卡对象、关卡ID、关卡一共有几个物体、橱窗对象、以及该物体是否显示
/// </summary>
public class LevelViewItemSite {
	public int levelId;
	public LevelViewItem item;

	public Vector3 point;
	public LevelViewCupItem cupItem;

	public bool isShow = false;

	//关卡有几个物体
	public List<Transform> pointList = new List<Transform>();

	//橱窗是否已被触发过
	public bool cupOpen = false;
}
