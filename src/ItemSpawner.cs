/*
 * When the player collects it, lays a trail of itemsToSpawn items of type nextItemsId ahead along
 * the track. One item appears every timeBetweenSpawns seconds, each distanceBetweenItems further
 * along. Items keep the player's offset from the waypoint and height at the first spawn. A sine
 * shifts each one along the flattened track direction, with an amplitude that grows toward
 * oscilationLength. The spawner deactivates itself when the trail ends or the current path
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class ItemSpawnerProbability {
	public string itemId;
	public float probability;
}

public class ItemSpawner : ItemPickup {

	[DataSerializable] protected int itemsToSpawn = 10;
	[DataSerializable] protected float distanceBetweenItems = 10;
	[DataSerializable] protected float oscilationLength = 2;
	[DataSerializable] protected float oscilationFrequency = 1;
	[DataSerializable] protected float timeBetweenSpawns = 0.15f;
	[DataSerializable] protected string nextItemsId;

	private bool spawning;
	private float spawningTime;
	private int spawningItemsCount;
	private float spawningOscilationAngle;
	private float spawningOscilationDeltaAngle;
	private float spawningPositionY;
	private Vector3 spawningPositionOffset;
	private TrackChunkHitInfo spawningHitInfo;
	private TrackPath spawnerPath;
	private bool firstSpawn;
	
	public override void Serialize(DataSerializer dataSerializer) {
		base.Serialize(dataSerializer);
        dataSerializer.Serialize("itemsToSpawn", ref itemsToSpawn);
		dataSerializer.Serialize("distanceBetweenItems", ref distanceBetweenItems);
		dataSerializer.Serialize("oscilationLength", ref oscilationLength);
		dataSerializer.Serialize("oscilationFrequency", ref oscilationFrequency);
		dataSerializer.Serialize("timeBetweenSpawns", ref timeBetweenSpawns);
		dataSerializer.Serialize("nextItemsId", ref nextItemsId);
	}
	
	public override void Awake() {
		base.Awake();
		disableAfterCollected = false;
	}
	
	protected override void OnReset() {
		spawning = false;
		spawnerPath = null;
	}

	protected override void OnInit() {
		base.OnInit();
		// The path at init is remembered; Update ends spawning if the track switches to another
		// path.
		spawnerPath = TrackManager.Instance.CurrentPath;
		SetSpawnedOnAir();
		PlaySpawnAnimation();
	}

	protected override void OnPickedUp(Avatar avatar) {
		base.OnPickedUp(avatar);
		if (avatar.IsPlayer) {
			spawningHitInfo = avatar.physics.lastChunkBelowHitInfo;
			// Without a chunk below the player, nothing is spawned.
			if (spawningHitInfo.chunk != null) {
				spawning = true;
				firstSpawn = true;
				spawningItemsCount = itemsToSpawn;
				// Angle step per item: frequency 1 with 10 items gives 2π/10, one full sine cycle
				// over the trail.
				spawningOscilationDeltaAngle = 2 * Mathf.PI * oscilationFrequency / itemsToSpawn;
				spawningOscilationAngle = 0;
				spawningTime = timeBetweenSpawns;
			}
		}
	}

	public override void Update() {
		base.Update();
		if (PauseManager.Pause)
			return;
		if (spawning) {
			spawningTime -= Time.deltaTime;
			if (TrackManager.Instance.CurrentPath == spawnerPath)
				AddItems();
			else
				spawning = false;
			if (!spawning)
				gameObject.SetActive(false);
		}
	}
	
	private void AddItems() {
		// Loops so that a long frame emits every overdue item: at 0.15 s spacing, a 0.4 s frame
		// moves -0.25 through -0.1 to 0.05 and emits two.
		while (spawningTime <= 0 && spawning) {
			if (firstSpawn) {
				firstSpawn = false;
				// Height and offset come from the player's position at the first spawn, not at
				// pickup.
				spawningPositionY = CharHelper.GetAvatarPosition().y;
				spawningPositionOffset = CharHelper.GetAvatarPosition() - spawningHitInfo.waypoint.position;
			}
			
			spawningTime += timeBetweenSpawns;
			// Each step advances from the previous waypoint.
			spawningHitInfo = spawnerPath.GetChunkAheadInfo(spawningHitInfo.chunk, spawningHitInfo.waypoint.trackDistanceAbsolute, distanceBetweenItems);
			if (spawningHitInfo.chunk != null) {
				Vector3 spawningDirectionForward = spawningHitInfo.waypoint.tangent;
				spawningDirectionForward.y = 0;
				spawningDirectionForward.Normalize();
				string spawnedItemId = nextItemsId;
				// An empty id still uses up a slot and advances the angle, leaving a gap.
				if (spawnedItemId != "") {
					// The amplitude starts at 0 for the first item; with length 2 and 10 items the
					// fifth gets 0.8.
					float oscilationDistance = oscilationLength * (itemsToSpawn - spawningItemsCount) / itemsToSpawn;
					Vector3 position = spawningHitInfo.waypoint.position + spawningPositionOffset + spawningDirectionForward * oscilationDistance * Mathf.Sin(spawningOscilationAngle);
					position.y = spawningPositionY;
					BaseItem item = ItemFactory.Instance.CreateItem(spawnedItemId, position, Quaternion.identity, Vector3.one, false);
					if (item) {
						spawnerPath.GetChunkBehavior(spawningHitInfo.chunk).AddItem(item);
						if (item is ItemPickup) {
							ItemPickup pickup = (ItemPickup)item;
							pickup.SetSpawnedOnAir();
							pickup.PlaySpawnAnimation();
						}
					}
				}
				spawningOscilationAngle += spawningOscilationDeltaAngle;
				
				spawningItemsCount--;
				if (!(spawningItemsCount > 0))
					spawning = false;
			}
			else {
				// No chunk ahead ends the trail early.
				spawning = false;
			}
		}
	}
}
