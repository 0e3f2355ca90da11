/*
 * Builds the reward item list for a batch from DataCenter.dataDropPropList and keeps it in
 * curProps, which other code reaches through the static instance set in Awake. GetLevelProps rolls
 * normal items by percent and sizes their counts by the level's star rating via GetStarCurCount,
 * then appends VIP entries with fixed counts. Outside the front preview it also grants the
 * player's VIP tier rewards at once through AddVipProp and shows a tip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region 

public class LevelPropsDate :MonoBehaviour{

	#region 属性
	/// <summary>
	/// Set in Awake; the last instance to wake replaces any earlier one.
	/// </summary>
	public static LevelPropsDate instance;
	[HideInInspector]
	public List<PropsDateVO> curProps = new List<PropsDateVO>();	//当前关卡道具
	#endregion

	void Awake(){
		instance = this;
	}

	#region 当前关卡道具

	/// <summary>
	/// _bacthNum is 1-based and is shifted to a list index; isFront includes every normal item with
	/// three-star counts, and isSecond keeps the normal items already in curProps.
	/// </summary>
	public List<PropsDateVO> GetLevelProps(int _bacthNum,bool isFront,bool isSecond = false){

		Debug.Log("PropsIn = " + _bacthNum+" ____ "+isFront+"____"+isSecond);
		_bacthNum = _bacthNum -1;
		#region 关卡道具
		// The count of item 803 is read as the VIP tier.
		int _vipLv = DataItemCenter.GetItemCount(803);
		// A second call keeps the normal items from the first roll and cuts off everything from
		// the first VIP entry onward, so VIP items are appended again below; with no VIP entry all
		// are kept.
		if(isSecond)
		{
			int secondIndex = curProps.Count;
			for(int i=0;i<curProps.Count;i++)
			{
				if(curProps[i].vip)
				{
					secondIndex = i;
					break;
				}
			}
			while(curProps.Count > secondIndex)
			{
				curProps.RemoveAt(curProps.Count-1);
			}
		}
		else
		{
			curProps.Clear();
			for(int i=0;i<DataCenter.dataDropPropList[_bacthNum].normal.Length;i++)
			{
				// Outside the preview, an item with percent 30 is kept when Random.Range(0,100)
				// returns 0 to 29, a 30% chance.
				if(!isFront && UnityEngine.Random.Range(0,100) >= DataCenter.dataDropPropList[_bacthNum].normal[i].percent)
						continue;
				
				PropsDateVO propDateInfo = new PropsDateVO();
				propDateInfo.id = DataCenter.dataDropPropList[_bacthNum].normal[i].itemId;
				
				if(isFront)
					propDateInfo.curCount = GetStarCurCount(DataCenter.dataDropPropList[_bacthNum].normal[i],3);
				else
					propDateInfo.curCount = GetStarCurCount(DataCenter.dataDropPropList[_bacthNum].normal[i],DataItemCenter.GetLevelStar(_bacthNum + 1));
				
				propDateInfo.spriteName = DataCenter.dataDropPropList[_bacthNum].normal[i].spriteName;
				propDateInfo.atlasName = DataCenter.dataDropPropList[_bacthNum].normal[i].atlasName;
				propDateInfo.vip = false;
				curProps.Add(propDateInfo);
			}
		}
		#endregion
		int _vipLv1 = DataItemCenter.GetItemCount(803);
		// VIP rewards go straight into the player's items, and into coins for item id 2, every
		// time this runs outside the preview, including isSecond calls.
		if(!isFront)
		{
			switch(_vipLv)
			{
			case 1:
				string str = "恭喜您获得黄金VIP奖励\n" + AddVipProp(DataCenter.dataDropPropList[_bacthNum].vip1);
				PortMgr.portUI.ShowAlertTip(str);
				break;
			case 2:
				string str2 = "恭喜您获得白金VIP奖励\n" + AddVipProp(DataCenter.dataDropPropList[_bacthNum].vip2);
				PortMgr.portUI.ShowAlertTip(str2);
				break;
			case 3:
				string str3 = "恭喜您获得钻石VIP奖励\n" + AddVipProp(DataCenter.dataDropPropList[_bacthNum].vip3);
				PortMgr.portUI.ShowAlertTip(str3);
				break;
			}
		}
		switch(_vipLv)
		{
		case 0:
			AddVipProps(DataCenter.dataDropPropList[_bacthNum].vip1, ref curProps);
			break;
			
		case 1:
			AddVipProps(DataCenter.dataDropPropList[_bacthNum].vip2, ref curProps);
			break;
		default:
			AddVipProps(DataCenter.dataDropPropList[_bacthNum].vip3, ref curProps);
			break;
		}
		return curProps;
	}
	
	string AddVipProp(DataDropPropItem[] vipProps)
	{
		string str = "";
		for(int i =0;i<vipProps.Length;i++)
		{
			var _vip = vipProps[i];
			DataItemCenter.AddItemCount(_vip.itemId,_vip.star1CountMin);
			if(_vip.itemId == 2)
			{
				GameDataManager.addVal(G_DataType.UserCoins,_vip.star1CountMin);
			}
			// The tip text gets one line per reward, as name×count.
			str+=DataItemCenter.GetItem(_vip.itemId).name+"×"+_vip.star1CountMin+"\n";
		}
		return str;
	}
	public int GetStarCurCount(DataDropPropItem item,int starLevel)
	{
		switch(starLevel)
		{
		case 1:
			// The integer Random.Range excludes its maximum, so +1 makes min 2 and max 4 yield 2,
			// 3 or 4; star levels other than 1 to 3 give 0.
			return UnityEngine.Random.Range(item.star1CountMin,item.star1countMax+1);
		case 2:
			return UnityEngine.Random.Range(item.star2CountMin,item.star2countMax+1);
		case 3:
			return UnityEngine.Random.Range(item.star3CountMin,item.star3countMax+1);
		default :
			return 0;
		}
	}
	/// <summary>
	///AddVipProps
	/// </summary>
	/// <param name="vip">Vip.</param>
	/// <param name="_curProps">Current props.</param>
	public void AddVipProps(DataDropPropItem[] vip,ref List<PropsDateVO> _curProps)
	{
		for(int i=0;i<vip.Length;i++)
		{
			PropsDateVO propDateInfo = new PropsDateVO();
			propDateInfo.id = vip[i].itemId;
			// VIP entries use star1CountMin as a fixed count, with no roll.
			propDateInfo.curCount = vip[i].star1CountMin;
			propDateInfo.spriteName = vip[i].spriteName;
			propDateInfo.atlasName = vip[i].atlasName;
			propDateInfo.vip = true;
			_curProps.Add(propDateInfo);
		}
	}
	#endregion
}

#endregion
