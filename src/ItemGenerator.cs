using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Factory that creates ItemGenerator.
/// </summary>
public class ItemGeneratorFactory : IDataSerializableFactory
{
	private static ItemGeneratorFactory factory=new ItemGeneratorFactory();
	
	public static ItemGeneratorFactory Instance
	{
		get {
			return factory;
		}
	}

	/// <summary>
	/// Returns a new generator of specified type.
	/// </summary>
	public static ItemGenerator GetGenerator(ItemGeneratorType type)
	{
		// Unknown values yield a base generator of type None, whose GenerateItems returns null.
		switch(type)
		{
		case ItemGeneratorType.Simple:
			return new ItemGeneratorSimple();
		case ItemGeneratorType.Random:
			return new ItemGeneratorRandom();
		case ItemGeneratorType.Coins:
			return new ItemGeneratorCoins();
		case ItemGeneratorType.CaveDecoration:
			return new ItemGeneratorCaveDecoration();
		default:
			return new ItemGenerator(ItemGeneratorType.None);
		}
	}
	
	public int GetSerializableType(IDataSerializable data)
	{
		// The type comes from the constructor argument, so it matches GetGenerator for the four
		// listed kinds.
		return (int)((ItemGenerator)data).type;
	}

	public IDataSerializable GetInstance(int type)
	{
		return GetGenerator ((ItemGeneratorType)type);
	}

	public Dictionary<int, string> GetTypes()
	{
		// None is left out, so it is never offered as a choice.
		Dictionary<int, string> result=new Dictionary<int, string>();
		result[(int)ItemGeneratorType.Simple] = "Simple";
		result[(int)ItemGeneratorType.Random] = "Random";
		result[(int)ItemGeneratorType.Coins] = "Coins";
		result[(int)ItemGeneratorType.CaveDecoration] = "CaveDecoration";
		return result;
	}
}

/// <summary>
/// Base class for item generators.
/// </summary>
public class ItemGenerator : IDataSerializable
{
	#region serialized attributes
	/// <summary>
	/// Relative weight used by ItemGeneratorRandom, not a 0..1 chance.
	/// </summary>
	[DataSerializable]
	public float probability=1f;
	#endregion

	public ItemGeneratorType type;

	/// <summary>
	/// Internally used random number generator
	/// </summary>
	protected RandomGenerator rnd=new RandomGenerator();

	public ItemGenerator(ItemGeneratorType type)
	{
		this.type=type;
	}
	
	/// <summary>
	/// List of items that can be used by child classes.
	/// </summary>
	protected static List<ItemReference> items=new List<ItemReference>();
	
	/// <summary>
	/// Use this function from derived classes, it will generate new items using an internal, different random seed.
	/// </summary>
	public ItemReference[] GenerateItems(TrackChunk trackChunk, int randomSeed)
	{
		// Reseeding first makes the result depend only on the seed and the chunk, so the same seed
		// rebuilds the same items.
		rnd.Init (randomSeed);
		return GenerateItems (trackChunk);
	}
	
	/// <summary>
	/// Derived class need to override this function. They will be supplied a different random number internally.
	/// </summary>
	protected virtual ItemReference[] GenerateItems(TrackChunk trackChunk)
	{
		return null;
	}

	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public virtual void Serialize(DataSerializer dataSerializer)
	{
		//start Serialization code
		dataSerializer.Serialize("probability", ref probability);
		//end Serialization code
	}
}
