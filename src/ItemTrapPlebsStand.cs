/*
 * A civilian that uses the base behaviour unchanged, with no motion of its own.
 */
using UnityEngine;

public class ItemTrapPlebsStand : ItemTrapPlebsBase
{
	
}
