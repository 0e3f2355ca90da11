/*
 * Base item that only holds a reference to a model object.
 */
using UnityEngine;

public class ItemShakeable : BaseItem {
	
	public GameObject model;

	
}
