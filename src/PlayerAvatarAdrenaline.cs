/*
 * Tracks an adrenaline value kept in the shared flags component for a player avatar.
 * UpdateAdrenaline runs while the player is alive: it counts down a cooldown and asks NearMiss
 * whether a tracked trap item or collider has left tracking while still active. On a near miss it
 * resets the cooldown and raises NearMissEvent with the current value. AddBonus and
 * SetMaxAdrenaline change the value within the same bounds and raise BonusEvent or SpeedEvent. The
 * player, physics and flags references must be assigned before these methods run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 玩家怪异值
/// </summary>
public class PlayerAvatarAdrenaline : MonoBehaviour {	
	
	/// <summary>
	/// Seconds that ResetCooldown loads into sprintIncreaseTimeout.
	/// </summary>
	public float decreaseStartTime = 1f;
	public float decreaseRate = 5f;
	public float decreateRateIncreasePerLevel = 10f;
	public float sprintIncreaseRate = 25f;		
	/// <summary>
	/// Radius of the wire sphere drawn by OnDrawGizmosSelected when the object is selected.
	/// </summary>
	public float nearMissRadius = 4f;
	
	public const int MIN_ADRENALINE_LEVEL = 2; //个性值最低等级
	public const int MAX_ADRENALINE_LEVEL = 30; //个性值最高等级
	public const int ADRENALINE_PER_LEVEL = 100; //一个等级的个性值数量
	
	public Action<float> SpeedEvent;
	public Action<float> NearMissEvent;
	public Action<float> BonusEvent;
	
	/// <summary>
	/// Items and colliders tracked across calls; NearMiss removes an entry once it is absent from
	/// the matching new list, and Reset clears both.
	/// </summary>
	List<BaseItem> lastTrapsHit = new List<BaseItem>();
	List<Collider> lastCollidersHit = new List<Collider>();
	
	List<BaseItem> newTrapsHit = new List<BaseItem>();
	List<Collider> newCollidersHit = new List<Collider>();
	
	/// <summary>
	/// Decreases by frame time in UpdateAdrenaline and is set back to decreaseStartTime by
	/// ResetCooldown.
	/// </summary>
	float sprintIncreaseTimeout;			
	
	public int MaxLevel
	{
		get { return 1; }
	}
	
	[HideInInspector] public Avatar player;
	[HideInInspector] public AvatarPhysics physics;
	[HideInInspector] public AvatarAttributes attributes;
	[HideInInspector] public AvatarFlags flags;

	/// <summary>
	/// 更新怪异值
	/// </summary>
	public void UpdateAdrenaline()
	{
		if(player.Alive)
		{
			sprintIncreaseTimeout -= Time.deltaTime;

			BaseItem nearMissItem;
			string nearMissTag;

			if(NearMiss(out nearMissItem,out nearMissTag))
			{
				ModifyAdrenaline(0);

				ResetCooldown();
				
				if(NearMissEvent != null) NearMissEvent(flags.adrenaline);
			}
			else
			{
				float speed = physics.GetEngineSpeed();
			}
			
			// Both time counters advance on every alive frame, whether or not a near miss
			// happened.
			flags.adrenalineTime += Time.deltaTime;
			flags.adrenalineTimePartial += Time.deltaTime;
		}
	}		
	
	void ModifyAdrenaline(float delta)
	{
		int previousLevel = GetLevel();
		// Clamped to 0..GetMaxAdrenaline(); with MaxLevel 1 that range is 0..99.
		flags.adrenaline = Mathf.Clamp(flags.adrenaline + delta, 0, GetMaxAdrenaline());
		int level = GetLevel();
		
		if(level > previousLevel)
		{
		}
		
	}
	
	public void AddBonus(float bonus)
	{
		ModifyAdrenaline(bonus);
		
		// BonusEvent receives the clamped value, not the bonus requested; with a maximum of 99,
		// adding 150 to 0 reports 99.
		if(BonusEvent != null) BonusEvent(flags.adrenaline);
	}
	
	public void ResetCooldown()
	{
		sprintIncreaseTimeout = decreaseStartTime;
	}

	bool NearMiss(out BaseItem nearMissItem,out string nearMissTag)
	{
		nearMissItem = null;
		nearMissTag = "";

		// On a board or in the dead state, all tracking is dropped, so entries tracked before
		// cannot count as near misses afterwards.
		if(player.ActiveVehicleType == VehicleType.Board ||player.avatarStateMachine.GetCurrentState() == ActionCode.Dead)
		{
			lastCollidersHit.Clear();
			lastTrapsHit.Clear();
			
			return false;
		}
		
		// Both new lists are cleared before they are read, so nothing is added to the last lists,
		// and a near miss only comes from items already tracked leaving them.
		newTrapsHit.Clear();
		newCollidersHit.Clear();
		
		int i = 0;
		for(;i<newTrapsHit.Count;i++)
		{
			if(!lastTrapsHit.Contains(newTrapsHit[i])) lastTrapsHit.Add(newTrapsHit[i]);			
		}
		
		i=0;
		for(;i<newCollidersHit.Count;i++)
		{
			if(!lastCollidersHit.Contains(newCollidersHit[i])) lastCollidersHit.Add(newCollidersHit[i]);
		}
		
		bool newNearMiss = false;
		
		i = lastTrapsHit.Count-1;

		// Iterates backwards so RemoveAt does not skip entries; an item that was deactivated is
		// dropped without counting as a near miss.
		for(;i>=0;--i)
		{
			if(!newTrapsHit.Contains(lastTrapsHit[i]))
			{
				if(lastTrapsHit[i].gameObject.activeSelf)
				{
					nearMissItem = lastTrapsHit[i];
					nearMissTag = lastTrapsHit[i].tag;
					newNearMiss = true;
				}
				
				lastTrapsHit.RemoveAt(i);
			}
		}
		
		i = lastCollidersHit.Count - 1;
		
		for(;i>=0;--i)
		{
			if(!newCollidersHit.Contains(lastCollidersHit[i]))
			{
				if(lastCollidersHit[i].gameObject.activeSelf)
				{
					// Colliders are checked after traps, so a collider near miss sets the reported
					// item back to null and replaces the tag.
					nearMissItem = null;
					nearMissTag = lastCollidersHit[i].tag;
					newNearMiss = true;
				}
				
				lastCollidersHit.RemoveAt(i);
			}
		}
		
		return newNearMiss;
	}

	public void SetMaxAdrenaline()
	{
		int previousLevel = GetLevel();
		flags.adrenaline = GetMaxAdrenaline();
		int level = GetLevel();
		
		if(level > previousLevel)
		{
		}
		
		if(SpeedEvent != null) SpeedEvent(flags.adrenaline);
	}
	
	public int GetLevel()
	{
		int _adrenaline = (int)flags.adrenaline;;
		// Level is adrenaline / 100 + 1, capped at MaxLevel; for example, 250 gives 3, capped to
		// 1.
		return Mathf.Min(_adrenaline / ADRENALINE_PER_LEVEL + 1, MaxLevel);
	}
	
	public int GetAdrenaline()
	{
		// Progress within the current level; for example, 250 gives 50.
		return (int)flags.adrenaline % ADRENALINE_PER_LEVEL;
	}
	
	public static float GetRequiredAdrenalineForLevel(int level)
	{
		// Level 1 or below needs 0; level 3 needs (3 - 1) * 100 = 200.
		if(level <= 1) return 0;
		return (level - 1) * ADRENALINE_PER_LEVEL;
	}
	
	public float GetMaxAdrenaline()
	{
		// Returns the top of the last level: (1 - 1) * 100 + 99 = 99.
		return (MaxLevel - 1) * ADRENALINE_PER_LEVEL + 99;
	}
	
	public void Reset()
	{
		// Unity's object truth test skips the value reset when flags is missing or destroyed, but
		// both lists are still cleared.
		if(flags) flags.adrenaline = 0;				
		lastTrapsHit.Clear();
		lastCollidersHit.Clear();
	}
	
	public void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position,nearMissRadius);
	}
}
