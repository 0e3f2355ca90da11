using UnityEngine;

public class ItemRotate : MonoBehaviour {
	
	public float speed=20;
	public Vector3 vec = Vector3.up;
	private Transform tr;
	
	// Use this for initialization
	void Awake () {
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins speed degrees per second around vec in local space, independent of frame rate.
		tr.Rotate(vec, speed*Time.deltaTime);
	}
}
