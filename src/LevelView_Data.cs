using UnityEngine;
using System.Collections.Generic;

#region 关卡界面操作点
/// <summary>
/// Current click or navigation state of the view; None means it accepts input.
/// </summary>
public enum LevelViewClickType
{
	None, // 啥也不用做
	Push, // 推送状态
	Level, // 选择关卡
	Back, // 返回上个场景
	Start, // 进入关卡
	InActive, // 活动
}
#endregion

/// <summary>
/// 关于地图的站位数据.
/// </summary>
public class LevelViewItemSite
{
	/// <summary>
	/// The level identifier.
	/// </summary>
	public int levelId;
	/// <summary>
	/// 当前列表渲染GameObject.
	/// </summary>
	public LevelViewItem item;
	/// <summary>
	/// 当前列表渲染杯赛GameObject.
	/// </summary>
	public LevelViewCupItem cupItem;
	/// <summary>
	/// The pre marker.
	/// 绘制关卡之间的间隔，参考点.
	/// </summary>
	public List<Transform> pointList = new List<Transform>();
	/// <summary>
	/// 位置坐标.
	/// </summary>
	public Vector3 point;
	/// <summary>
	/// 杯赛是否开启.
	/// </summary>
	public bool cupOpen = false;
	/// <summary>
	/// 是否正在显示中.
	/// </summary>
	public bool isShow = false;
}
