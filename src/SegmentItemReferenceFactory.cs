/*
 * Maps SegmentItemReferenceType to concrete segment item reference classes for the data
 * serializer. GetSerializableType picks the type code from the object's runtime class. GetInstance
 * builds an empty object for a stored code, and GetTypes lists the codes with display names.
 * Unknown codes fall back to a plain SegmentItemReference.
 */
using System.Collections.Generic;

public class SegmentItemReferenceFactory : IDataSerializableFactory
{
	/// <summary>
	/// A single shared instance, exposed through Instance, serves every serializer call.
	/// </summary>
	private static SegmentItemReferenceFactory factory=new SegmentItemReferenceFactory();

	public static SegmentItemReferenceFactory Instance
	{
		get {
			return factory;
		}
	}
	
	public SegmentItemReference GetGenerator (SegmentItemReferenceType type)
	{
		switch (type) {
		case SegmentItemReferenceType.Rail:
			return new SegmentItemReferenceRail ();
		case SegmentItemReferenceType.Selector:
			return new SegmentItemReferenceSelector ();
		default:
			return new SegmentItemReference ();
		}
	}
	
	public int GetSerializableType (IDataSerializable data)
	{
		// Any object that is neither Rail nor Selector is reported as Default, so reading it back
		// through GetInstance yields a plain SegmentItemReference.
		if (data is SegmentItemReferenceRail)
			return (int)SegmentItemReferenceType.Rail;
		else if (data is SegmentItemReferenceSelector)
			return (int)SegmentItemReferenceType.Selector;
		else
			return (int)SegmentItemReferenceType.Default;
	}
	
	public IDataSerializable GetInstance (int type)
	{
		return GetGenerator ((SegmentItemReferenceType)type);
	}
	
	public Dictionary<int, string> GetTypes ()
	{
		Dictionary<int, string> result = new Dictionary<int, string> ();
		result [(int)SegmentItemReferenceType.Default] = "Default";
		result [(int)SegmentItemReferenceType.Rail] = "Rail";
		result [(int)SegmentItemReferenceType.Selector] = "Selector";
		return result;
	}
}
