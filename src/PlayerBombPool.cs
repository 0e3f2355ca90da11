/*
 * Scene singleton that pools bomb objects. The Instance getter finds the pool in the scene when
 * needed and runs Initialize once per lifetime. OnDestroy resets the static destroyed and
 * needInitialization flags so that a later pool can take over. CreatBomb reuses a deactivated
 * object from the backup list, or instantiates prefabObj, and records its PlayerItemBomb as
 * active. ReturnBomb and Reset move bombs back to the backup list and deactivate them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBombPool : MonoBehaviour
{
	private static PlayerBombPool instance;
	
	protected static bool setToNullAfterDestroy = true;
	private static bool destroyed = true;
	private static bool initializedAtLeastOnce = false;
	private static bool needInitialization = true;
	
	protected bool Destroyed
	{
		get
		{
			return destroyed;
		}
	}
	
	public void Awake()
	{
		// The first instance, or one created after the previous one was destroyed, becomes the
		// singleton. A second live instance only logs an error and remains unregistered.
		if (instance == null || destroyed)
		{
			instance = this;
			destroyed = false;
	}
	else if (instance != this)
	{
		Debug.LogError ("Two instances of the same singleton '" + this + "'");
	}
	
		// needInitialization is static and shared with the Instance getter, so Initialize runs
		// once whether Awake or the getter gets there first.
		if (needInitialization)
		{
			needInitialization = false;
			initializedAtLeastOnce = true;
			Initialize ();
		}
	}
	
	protected void Initialize()
	{

	}
	
	protected void Destroy()
	{

	}
	public void OnDestroy()
	{	
		Destroy();
		
		destroyed = true;
		needInitialization = true;
		// When this flag is false the stale reference stays, but destroyed is already true, so
		// Instance will search the scene again.
		if (setToNullAfterDestroy)
			instance = null;
	}
	
	public static PlayerBombPool Instance
	{
		get
		{
			// If there is no live instance, it is looked up with FindObjectOfType. The error is
			// logged only if no pool was ever initialized.
			if (instance == null || destroyed || needInitialization)
			{
				if(instance==null || destroyed)
				{
				PlayerBombPool inst = FindObjectOfType(typeof(PlayerBombPool)) as PlayerBombPool;
				if(inst!=null)
				{
					instance = inst;
					destroyed = false;
				}
				}
				
				if (instance != null && !destroyed)
				{
					if(needInitialization)
				{
						needInitialization = false;
						initializedAtLeastOnce = true;
						instance.Initialize();
					}
				}else
				{
				if(!initializedAtLeastOnce)
					Debug.LogError ("Missing Singleton PlayerBombPool");
				}
			}
	
			return instance;
		}
	}
	
	public static void Dispose()
	{
		if (instance != null && !destroyed)
		{
			// This Destroy call is the static UnityEngine.Object.Destroy overload taking an
			// object, not the parameterless Destroy method above.
			Destroy(instance.gameObject);
			instance = null;
		}
	}
	
	public static bool IsInitialized()
	{
		return instance != null && !destroyed;
	}
	
	public static bool IsAvailable()
	{
		return IsInitialized() || FindObjectOfType(typeof(PlayerBombPool)) != null;
	}
	

	
	public GameObject  prefabObj;
	

	
	private List<GameObject> bombBackupList=new List<GameObject>();
	private List<PlayerItemBomb> bombActiveList=new List<PlayerItemBomb>();
	
	public PlayerItemBomb CreatBomb(Transform tr)
	{
		// The bomb is parented to the pool, copies the world pose of tr, gets unit scale, and only
		// then calls SetEndPoint, so that call sees the final placement.
		PlayerItemBomb item=CreatBomb();		

		item.transform.parent=transform;		
		item.transform.position=tr.position;		
		item.transform.rotation=tr.rotation;
		item.transform.localScale=Vector3.one;
		item.SetEndPoint();
		return item;
	}
	
	public PlayerItemBomb CreatBomb()
	{
		GameObject bombObj=null;	
		if(bombBackupList.Count>0)
		{				
			// Taking from the end of the list makes the removal cheap.
			bombObj=bombBackupList[bombBackupList.Count-1];
			bombBackupList.RemoveAt(bombBackupList.Count-1);
			bombObj.SetActive(true);
		}
		else
		{
			//newly made
			bombObj = Instantiate(prefabObj) as GameObject;		
		}
		
		// The prefab must carry a PlayerItemBomb component, or item is null and the calls that
		// follow fail.
		PlayerItemBomb item = bombObj.GetComponent<PlayerItemBomb>();
		bombActiveList.Add(item);
		

		return item;
	}


	/// <summary>
	/// 子弹返回
	/// </summary>
	/// <param name="item">Item.</param>
	public void ReturnBomb(PlayerItemBomb item)
	{
		item.transform.parent=transform;
		// When called from Reset, the item has already been removed from the active list, so this
		// Remove finds nothing.
		bombActiveList.Remove(item);
		bombBackupList.Add(item.gameObject);
		item.gameObject.SetActive(false);
		
	}
	
	public void Reset()
	{
		// Each pass removes one item before ReturnBomb, so the loop ends once the active list is
		// empty.
		while(bombActiveList.Count>0)
		{
			PlayerItemBomb item=bombActiveList[bombActiveList.Count-1];
			bombActiveList.RemoveAt(bombActiveList.Count-1);
			ReturnBomb(item);
		}
	}
	

	
	private void UpdateBomb()
	{

	}
	
	public bool AllowCreatBomb()
	{

		
		// Always allows creation.
		return true;
	}
	

}
