/// <summary>
/// A stetch of terrain with few items on it.
/// </summary>
public class ItemsSet : IDataSerializable
{
	#region serialized attributes
	[DataSerializable]
	public float probability=1f;
	[DataSerializable(factory=typeof(ItemReferenceFactory))]
	public ItemReference[] items;
	#endregion
	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public virtual void Serialize(DataSerializer dataSerializer)
	{
		//start Serialization code
		dataSerializer.Serialize("probability", ref probability);
		// Elements are written and read through the default ItemReference factory.
		dataSerializer.Serialize("items", ref items, DefaultDataSerializableFactory<ItemReference>.Instance);
		//end Serialization code
	}
}
