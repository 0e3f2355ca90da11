/*
 * Registers with PaymentManager on Start and answers each cost request: request code -999 is
 * approved at once, while any other code opens a SecondSure dialog whose two buttons report true
 * or false.
 */
using UnityEngine;

//用户付费确认触发类， 此类需要放在3D上，作为使用
public class RegisterCostConfirmImpl : MonoBehaviour , OnCostCurrencyListener
{
	void Start()
	{
		Debug.Log("RegisterCostConfirmImpl");
		PaymentManager.instance.RegisterCostCurrencyCallback(this);
	}
	public void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult)
	{
		if(reqCode == -999)
		{
			onResult(true);
			return ;
		}
		
		SecondSure.instance.OpenSecondView(()=>
		{
			if(onResult != null)
			{
				onResult(true);
			}
		},
		                                   ()=>
		{
			if(onResult != null)
			{
				onResult(false);
			}
		}
		,0,message,"提  示");
		
	}
}
