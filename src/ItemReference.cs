/*
 * Serializable description of one item placed on a track. It holds which item, where along the
 * track (distance plus offset), its rotation and scale, collider and visibility flags, spawn
 * probabilities, and extra parameters. The generators build instances of this class. Clone and
 * CopyTo duplicate an instance field by field.
 */
using UnityEngine;

/// <summary>
/// Reference to an item placed along the track.
/// </summary>
public class ItemReference : IDataSerializable
{
	#region serialized attributes
	[DataSerializable]
	public string itemId;
	/// <summary>
	/// The generators fill this with the waypoint's trackDistanceNormalized.
	/// </summary>
	[DataSerializable]
	public float trackDistance;
	/// <summary>
	/// The generators set this relative to the waypoint's centre position, not as a world position.
	/// </summary>
	[DataSerializable]
	public Vector3 positionOffset=Vector3.zero;
	[DataSerializable]
	public Quaternion trackRotation=Quaternion.identity;
	[DataSerializable]
	public Vector3 scale=Vector3.one;
	[DataSerializable]
	public bool  disableColliders=false;
	[DataSerializable]
	public bool  lowHide=false;
	[DataSerializable]
	public float probability = 1.0f;
	[DataSerializable]
	public string levelProb;
	[DataSerializable]
	public string roundProb;
	[DataSerializable(editable=false)]
	public string parameters;
	[DataSerializable(factory=typeof(ItemReferenceEditableTransformFactory), editable=false)]
	public ItemReferenceEditableTransform[] editableTransforms;
#endregion
	
	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public virtual void Serialize(DataSerializer dataSerializer)
	{
		//start Serialization code
		dataSerializer.Serialize("itemId", ref itemId);
		dataSerializer.Serialize("trackDistance", ref trackDistance);
		dataSerializer.Serialize("positionOffset", ref positionOffset);
		dataSerializer.Serialize("trackRotation", ref trackRotation);
		dataSerializer.Serialize("scale", ref scale);
		dataSerializer.Serialize("disableColliders", ref disableColliders);
		dataSerializer.Serialize("lowHide", ref lowHide);
		dataSerializer.Serialize("probability",ref probability);
		dataSerializer.Serialize("levelProb",ref levelProb);
		dataSerializer.Serialize("roundProb",ref roundProb);
		dataSerializer.Serialize("parameters",ref parameters);
		dataSerializer.Serialize("editableTransforms", ref editableTransforms, DefaultDataSerializableFactory<ItemReferenceEditableTransform>.Instance);
		//end Serialization code
	}

	/// <summary>
	/// Builds a plain ItemReference and fills it through the virtual CopyTo, so the clone is always
	/// of the base type even when called on a subclass that overrides only CopyTo.
	/// </summary>
	public virtual ItemReference Clone()
	{
		ItemReference newItem=new ItemReference();
		CopyTo(newItem);
		return newItem;
	}
	
	public virtual void CopyTo(ItemReference newItem)
	{
		newItem.itemId=itemId;
		newItem.trackDistance=trackDistance;
		newItem.positionOffset=positionOffset;
		newItem.trackRotation=trackRotation;
		newItem.scale=scale;
		newItem.disableColliders=disableColliders;
		newItem.lowHide=lowHide;
		newItem.probability=probability;
		newItem.levelProb=levelProb;
		newItem.roundProb=roundProb;
		newItem.parameters=parameters;
		// Array.Clone gives the copy its own array, but that array holds the same element objects
		// as the source; a null array stays null.
		if(editableTransforms!=null)
			newItem.editableTransforms=(ItemReferenceEditableTransform[])editableTransforms.Clone();
		else
			newItem.editableTransforms=null;
	}

	/// <summary>
	/// Returns itemId, so it yields null when no id is set.
	/// </summary>
	public override string ToString ()
	{
		return itemId;
	}
}
