using UnityEngine;

public class PhysicalSystem : MonoBehaviour, join.IHowinTimeCountdownEnergy {
	public static PhysicalSystem instance;
	
	private join.HowinTimeCountdown howinTime = new join.HowinTimeCountdown();
	
	void Awake () 
	{
		instance=this;
		
		// Stamina regenerates on a 300-second step with a cap of 100. Item level above 1 is passed
		// as the unlimited flag.
		howinTime.Init(300,join.DataItemCenter.GetItemCount(join.ItemID.ITEM_LIFE),100,join.DataItemCenter.GetItemLevel(join.ItemID.ITEM_LIFE) > 1,this);
	}
	
	void Update ()
	{
		// Resyncs with the stored item count every frame, so outside changes to the count are
		// picked up.
		howinTime.SyncEnergy(join.DataItemCenter.GetItemCount(join.ItemID.ITEM_LIFE),join.DataItemCenter.GetItemLevel(join.ItemID.ITEM_LIFE) > 1);
		howinTime.Update();
	}
	
	public void RevertEnergy(int revertNum)
	{
		// Writes the timer's total energy back to storage rather than adding revertNum.
		join.DataItemCenter.SetItemCount(join.ItemID.ITEM_LIFE,howinTime.GetEnergy());
	}
	/**
	 * 获得体力值
	 * */
	public int GetPhysicalValue()
	{
		return howinTime.GetEnergy();
	}
	
	/**
	 * 距下次恢复1点体力的时间
	 * */
	public int GetPhysicalTimeForOne()
	{
		return howinTime.GetResetTime();
	}
	
	/**
	 * 获取是否已是满状态
	 * */
	public bool GetPhysicalEverFull()
	{
		return howinTime.GetFull();
	}
	
	public void SetFull()
	{
		// Level 2 makes the level check above 1 true, so stamina is treated as permanently full.
		join.DataItemCenter.SetItemCount(join.ItemID.ITEM_LIFE, 100);
		join.DataItemCenter.SetItemLevel(join.ItemID.ITEM_LIFE, 2);
	}
	
	/**
	 * 使用体力
	 * */
	public bool UsePhysical(int value)
	{
		// When stamina is full in that sense, nothing is spent and the call always succeeds.
		if (GetPhysicalEverFull())
			return true;
			
		bool usePhsical = join.DataItemCenter.UseItem(join.ItemID.ITEM_LIFE,value);
		
		if (usePhsical)
		{
			// The timer is reduced only after the stored item is actually consumed, which keeps
			// both counts consistent.
			howinTime.RemoveEnergy(value);
		}
		return usePhsical;
	}
}
