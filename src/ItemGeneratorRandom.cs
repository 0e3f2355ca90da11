/// <summary>
/// This generator chooses randomly between a few item generators.
/// </summary>
public class ItemGeneratorRandom : ItemGenerator
{
	#region serialized attributes
	[DataSerializable(factory=typeof(ItemGeneratorFactory))]
	public ItemGenerator[] generators=new ItemGenerator[0];
	#endregion

	/// <summary>
	/// Helper variable to determine if all the generators probabilities were calculated.
	/// </summary>
	private bool randomGeneratorInitialized=false;
	/// <summary>
	/// Helper variable assigned when all the generators probabilities were calculated.
	/// </summary>
	private float sumProbability=0f;

	public ItemGeneratorRandom() : base(ItemGeneratorType.Random){}

	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);
		//start Serialization code
		dataSerializer.Serialize("generators", ref generators, ItemGeneratorFactory.Instance);
		//end Serialization code
	}
	
	/// <summary>
	/// Calculates the sum of probabilities
	/// </summary>
	private void InitRandomGenerators()
	{
		// The sum is cached on first use. Changing generators or their weights afterwards does not
		// update it.
		if(!randomGeneratorInitialized)
		{
			randomGeneratorInitialized=true;
			sumProbability=0;
			foreach(ItemGenerator generator in generators)
			{
				sumProbability+=generator.probability;
			}
		}
	}
	
	protected override ItemReference[] GenerateItems(TrackChunk trackChunk)
	{
		InitRandomGenerators();
		ItemGenerator selectedGenerator=null;
		// Weighted pick: subtract each weight from the draw until it is used up. Example: weights
		// 1 and 3 with a draw of 2.5 out of 4 selects the second generator.
		float rand=rnd.value*sumProbability;

		for(int i=0;i<generators.Length;i++)
		{
			rand-=generators[i].probability;
			// The last generator is taken regardless, so float rounding cannot leave nothing
			// selected. Only an empty array yields no items.
			if(rand<=0 || i==generators.Length-1)
			{
				selectedGenerator=generators[i];
				break;
			}
		}
		if(selectedGenerator!=null)
			return selectedGenerator.GenerateItems(trackChunk, rnd.randomSeed);
		else
			return new ItemReference[0];
	}
}
