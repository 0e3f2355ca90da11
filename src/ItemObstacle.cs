/*
 * Obstacle item whose init and reset add nothing to BaseItem's behaviour.
 */
using UnityEngine;


public class ItemObstacle : BaseItem {
	
	protected override void OnInit() {
		base.OnInit();
	}
	
	protected override void OnReset() {
		base.OnReset();
	}
}
