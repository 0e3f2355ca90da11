/*
 * Activable item whose activation hook adds nothing.
 */
using UnityEngine;

public class ItemShowTreasureCaveCoins : ItemActivable {
	
	protected override void OnItemActivated() {
	}
}
