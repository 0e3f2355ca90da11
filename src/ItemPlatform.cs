/*
 * On init, levels the platform by clearing pitch and roll while keeping its yaw.
 */
using UnityEngine;

public class ItemPlatform : BaseItem {
	
	protected override void OnInit() {
		base.OnInit();
		Vector3 euler = transform.rotation.eulerAngles;
		if (euler.x != 0 || euler.z != 0) {
			euler.x = 0;
			euler.z = 0;
			transform.rotation = Quaternion.Euler(euler);
		}
	}
}
