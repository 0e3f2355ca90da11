/*
 * Sets game volume from the payment SDK's music setting, then enables the UIManager and turns
 * itself off. UIManager's Start, which registers it and opens the first view, only runs once the
 * manager is enabled, so it waits until the volume is set here.
 */
using UnityEngine;

public class UIStartup : MonoBehaviour
{
	
	public UIManager mgr;
	
	void Start ()
	{
		if(PaymentManager.instance.paymentSdk.isMusic())
		{
			DataItemCenter.SetGameVolume (1);
		}
		else 
		{
			DataItemCenter.SetGameVolume (0);
		}
		mgr.enabled = true;
		this.enabled = false;
	}
	
}
