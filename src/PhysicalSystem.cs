/*
 * Keeps the life item's count in step with a HowinTimeCountdown energy timer. Every frame the
 * stored count and a level-above-1 flag are pushed into the timer before it updates; the timer
 * calls RevertEnergy back through the interface, which writes its energy into the item store.
 */
using UnityEngine;

public class PhysicalSystem : MonoBehaviour, IHowinTimeCountdownEnergy {
	public static PhysicalSystem instance;
	
	private HowinTimeCountdown howinTime = new HowinTimeCountdown();
	
	void Awake () 
	{
		instance=this;
		
		howinTime.Init(300,DataItemCenter.GetItemCount((int)ItemID.ITEM_LIFE),100,DataItemCenter.GetItemLevel((int)ItemID.ITEM_LIFE) > 1,this);
	}
	
	void Update ()
	{
		howinTime.SyncEnergy(DataItemCenter.GetItemCount((int)ItemID.ITEM_LIFE),DataItemCenter.GetItemLevel((int)ItemID.ITEM_LIFE) > 1);
		howinTime.Update();
	}
	
	public void RevertEnergy(int revertNum)
	{
		DataItemCenter.SetItemCount((int)ItemID.ITEM_LIFE,howinTime.GetEnergy());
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
		DataItemCenter.SetItemCount((int)ItemID.ITEM_LIFE, 100);
		// Level 2 makes the flag passed to the timer true from the next Update.
		DataItemCenter.SetItemLevel((int)ItemID.ITEM_LIFE, 2);
	}
	
	/**
	 * 使用体力
	 * */
	public bool UsePhysical(int value)
	{
		// While GetFull reports true, spending succeeds without touching the count.
		if (GetPhysicalEverFull())
			return true;
			
		bool used = DataItemCenter.UseItem((int)ItemID.ITEM_LIFE,value);
		
		if (used)
		{
			// Mirrors a successful spend into the timer so it does not wait for the next Update
			// sync.
			howinTime.RemoveEnergy(value);
		}
		return used;
	}
}
