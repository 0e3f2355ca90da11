/*
 * Base behaviour for pooled track items. Awake caches transforms, snapshots the editable transform
 * defaults and turns shadows off. Init restarts particles and computes world bounds, and
 * ReturnToPool resets the item once before handing it back to ItemPool. Avatar contact goes
 * through HitByAvatar and ExitByAvatar to virtual hooks, and SetLife or SetHurtLifeHitWall apply
 * the item's life change. Subclasses add behaviour through the On* hooks and can play sounds gated
 * by player distance, including one throttled looping channel that Reset stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseItem : MonoBehaviour, IDataSerializable
{
	public int maxDismemberment = 1;
	public SegmentItemReferenceType editorType = SegmentItemReferenceType.Default;
	private bool collidersEnabled = true;
	
	[HowinInspectorLabel("生命值变化")]
	public int hurtLife = 0;
	/// <summary>
	/// Extra life change added on top of hurtLife; it is the only field written or read by
	/// Serialize.
	/// </summary>
	[DataSerializable]
	private int hurtLifeAddScene = 0;
	
	public float time; 
	public int trackCount;
	public string itemId;
	public bool bigObject;
	public Bounds bigObjectBounds;
	public ParticleSystem[] particleSystems;
	public Collider[] colliders;
	[HideInInspector]
	public TrackChunkBehavior attachedChunk;
	public bool destroyableByAvatar;
	public bool symmetric;
	public ItemType itemType;
	public Transform[] editableTransforms;
	public bool editableTransformsKeepWorldPosition;

	[HideInInspector]
	public Transform trans;
	[HideInInspector]
	public GameObject gameObj;
	private ItemReferenceEditableTransform[] defaultEditableTransforms;
	
	private bool usingFogShader;
	
	public bool handlePrefabInEditor;
	public bool allowChildsManipulationInEditor;
	
	public bool CollidersEnabled {
		get {
			return collidersEnabled;
		}
	}
	
	public virtual void Awake() {
		trans = transform;
		gameObj = gameObject;
		
		// Snapshots the authored editable transforms so LoadEditableTransforms can restore them
		// when no override is given.
		if (editableTransforms != null && editableTransforms.Length > 0) {
			defaultEditableTransforms = new ItemReferenceEditableTransform[editableTransforms.Length];
			for (int i = 0; i < editableTransforms.Length; i++) {
				defaultEditableTransforms[i] = new ItemReferenceEditableTransform();
				defaultEditableTransforms[i].CopyFrom(editableTransforms[i]);
			}
		}
		
		cachedRenderers = GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < cachedRenderers.Length; i++) {
			cachedRenderers[i].castShadows = false;
			// Shadow casting is turned off on every child renderer; only Water items keep
			// receiving shadows.
			if (itemType != ItemType.Water) cachedRenderers[i].receiveShadows = false;
		}
		OnAwake();
	}
	
	public virtual void OnAwake() {}
	
	public virtual void Serialize(DataSerializer dataSerializer) {
		dataSerializer.Serialize("hurtLifeAddScene", ref hurtLifeAddScene);
	}
	
	public virtual void LoadDefaultParameters() {
	}
	
	/// <summary>
	/// Each editable transform takes the entry at the same index in newTransforms. Indexes beyond
	/// that array, or all of them when it is null, fall back to the Awake snapshot.
	/// </summary>
	public void LoadEditableTransforms(ItemReferenceEditableTransform[] newTransforms) {
		if (editableTransforms != null && editableTransforms.Length > 0) {
			for (int i = 0; i < editableTransforms.Length; i++) {
				if (newTransforms != null && i < newTransforms.Length) newTransforms[i].CopyTo(editableTransforms[i]);
				else {
					if (defaultEditableTransforms != null) defaultEditableTransforms[i].CopyTo(editableTransforms[i]);
				}
			}
		}
	}
	
	public bool inPool;
	
	public void Init() {
		OnInit();
		
		for (int i = 0; i < particleSystems.Length; i++) particleSystems[i].Play();
		
		// Only the bounds' center and size are scaled by localScale; rotation is ignored. Example:
		// position (5,0,0), scale (2,2,2) and center (0,1,0) give a world center of (5,2,0).
		if (bigObject) {
			bigObjectBoundsWorld = MathUtils.NewBounds(transform.position + Vector3.Scale(bigObjectBounds.center, transform.localScale), Vector3.Scale(bigObjectBounds.size, transform.localScale));
		}
	}
	
	/// <summary>
	/// The flag check skips redundant toggles; isSkipCheck forces the colliders' enabled state to
	/// be written again even if the flag already matches.
	/// </summary>
	public void DisableColliders(bool isSkipCheck = false) {
		if (collidersEnabled || isSkipCheck) {
			collidersEnabled = false;
			if (colliders != null) {
				for (int i = 0; i < colliders.Length; i++) {
					colliders[i].enabled = false;
				}
			}
		}
	}
	
	public void EnableColliders(bool isSkipCheck = false) {
		if (!collidersEnabled || isSkipCheck) {
			collidersEnabled = true;
			if (colliders != null) {
				for (int i = 0; i < colliders.Length; i++) {
					colliders[i].enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only from ReturnToPool, clearing chunk attachment, particles and the looping sound so a
	/// reused instance starts clean.
	/// </summary>
	private void Reset() {
		trackCount = 0;
		attachedChunk = null;
		
		for (int i = 0; i < particleSystems.Length; i++) {
			particleSystems[i].Stop();
			particleSystems[i].Clear();
		}
		
		if (fxLoopChannel != null) {
			fxLoopChannel.Stop();
			fxLoopChannel = null;
			fxLoopChannelLastPlayTime = 0;
		}
		
		OnReset();
	}
	
	protected virtual void OnInit() {}
	protected virtual void OnReset() {}
	
	public void RandomizeAttributes(RandomGenerator rnd) {
		OnRandomizeAttributes(rnd);
	}
	
	protected virtual void OnRandomizeAttributes(RandomGenerator rnd) {}
	
	//当某个地图对象被Avatar撞上时，调用，引起对应的处理
	public void HitByAvatar(Avatar avatar, Collider collider) {
		// Once a versus match has reached its end state, avatar hits are ignored.
		if (VersusMgr.instance && VersusMgr.instance.GetState() == VersusState.end) {
			
		} else OnHitByAvatar(avatar, collider);
	}
	
	protected virtual void OnHitByAvatar(Avatar avatar, Collider collider) {}
	
	protected virtual void OnExitByAvatar(Avatar avatar) { }
	
	public void ExitByAvatar(Avatar avatar) {
		OnExitByAvatar(avatar);
	}
	
	public bool isDrawFloor=true;
	private void OnDrawGizmos() {
		if(isDrawFloor)
		{
			Gizmos.color = new Color32(160,64,160,200);
			Gizmos.DrawCube(transform.position-new Vector3(0,0.01f,0),new Vector3(4,0.02f,4));
		}
	}

	public void DecreaseReference() {
		ReturnToPool();
	}
	
	protected void ReturnToPool() {
		// The inPool guard makes repeated returns do nothing, so Reset and ReturnInstance run once
		// per pool cycle.
		if (!inPool) {
			Reset();
			inPool = true;
			
			ItemPool.Instance.ReturnInstance(this);
		}
	}
	
	public void RemovedFromPool() {
		inPool = false;
	}
	
	protected void DispatchItemDestroyedEvent() {
	}

	public void DestroyByAvatar(Avatar avatar) {
		if (avatar.IsPlayer) {
			SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.ItemDestroyed);
			CameraFollowPlayer.Instance.MediumCameraShake(0.5f);
			
			DispatchItemDestroyedEvent();
		}
		RemoveFromChunk();
	}
	
	private Bounds bigObjectBoundsWorld;
	public Bounds GetWorldBounds() {
		return bigObjectBoundsWorld;
	}

	public void RemoveFromChunk() {
		if(attachedChunk != null) attachedChunk.RemoveItem(this);
	}
	
	public void SwitchToFogShader() {
	}
	
	public void SwitchToDefaultShader() {
	}
	
	private SoundChannel fxLoopChannel;
	private float fxLoopChannelLastPlayTime;
	
	protected void PlayFxIfPlayerClose<T>(T sndId, float closeDistance = 100) {
		PlayFxIfPlayerClose<T>(sndId, transform, closeDistance);
	}
	
	protected void PlayFxIfPlayerClose<T>(T sndId, Transform transToFollow, float closeDistance = 100) {
		// Compares squared distances to avoid a square root; the default 100 means within 100
		// units.
		if (Vector3.SqrMagnitude(CharHelper.GetAvatarPosition() - transToFollow.position) < closeDistance * closeDistance) SoundManager.Instance.PlayFx<T>(sndId, transToFollow);
	}

	protected void PlayFxLoopIfPlayerClose<T>(T sndId, float closeDistance = 100) {
		PlayFxLoopIfPlayerClose<T>(sndId, transform, closeDistance);
	}
	
	protected void PlayFxLoopIfPlayerClose<T>(T sndId, Transform transToFollow, float closeDistance = 100) {
		// The proximity check runs at most once every 0.5 seconds. The channel is started with a
		// fade-in when the player comes close, and faded out and dropped when the player moves
		// away.
		if (Time.time < fxLoopChannelLastPlayTime + 0.5f) return;
		fxLoopChannelLastPlayTime = Time.time;
		
		bool isClose = Vector3.SqrMagnitude(CharHelper.GetAvatarPosition() - transToFollow.position) < closeDistance * closeDistance;
		
		if (fxLoopChannel == null) {
			if (isClose) {
				fxLoopChannel = SoundManager.Instance.PlayFx<T>(sndId, transToFollow);
				if (fxLoopChannel != null) fxLoopChannel.FadeIn(0.5f);
			}
		} else {
			if (!isClose) {
				if (fxLoopChannel != null) fxLoopChannel.FadeOut(0.5f);
				fxLoopChannel = null;
			}
		}
	}
	
	protected void StopFxLoop() {
		if (fxLoopChannel != null) {
			fxLoopChannel.Stop();
			fxLoopChannel = null;
			// Zeroing the timestamp lets the next PlayFxLoopIfPlayerClose call check proximity at
			// once.
			fxLoopChannelLastPlayTime = 0;
		}
	}

	protected void SetHurtLifeHitWall(Avatar avatar)
	{
		SetLife(avatar);
		
		// The simulated wall bounce only happens when the avatar is alive and not in damage
		// invulnerability.
		if(avatar.flags.damageInvulnerabilityTime <= 0)
		{
			if(avatar.Alive ){
				if(avatar.CanSimulateHitWall()){
					avatar.physics.SetSimulateHitWall();
				}
			}
			
		}
	}

	protected  virtual void SetLife (Avatar avatar)
	{
		//item在编辑器中调节的生命值变化+更新版加的附加值
		int lifeChange = hurtLife + hurtLifeAddScene;
		
		// Losses are skipped during invulnerability, gains are always applied, and zero does
		// nothing. Example: hurtLife -10 plus hurtLifeAddScene 2 gives -8, applied only if
		// damageInvulnerabilityTime <= 0.
		if((lifeChange < 0 && avatar.flags.damageInvulnerabilityTime <= 0) || lifeChange > 0)
		{
			avatar.flags.AddLife(lifeChange,LifeAddType.Remove_Item);
			if(avatar.IsPlayer )
			{
			    PortMgr.portUI.GameViewPlayerAddLife(lifeChange);
			}
		}
	}
	
	private Renderer[] cachedRenderers;
	public void ForceTextureLoad() {
		// Reading the native texture ID of each main texture is used to make the textures load
		// before they are drawn.
		for (int j = 0; j < cachedRenderers.Length; j++) if (cachedRenderers[j].sharedMaterial.mainTexture) cachedRenderers[j].sharedMaterial.mainTexture.GetNativeTextureID();
	}
	
	//作为工具用的
	[ContextMenu("输出类名")]
	protected void PrintClassName()
	{
		HowinLog.Print(this.GetComponent<BaseItem>());
	}
	
	public MeshItemVO[] meshItemList;
}
