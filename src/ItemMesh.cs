using UnityEngine;

/// <summary>
/// Has no behaviour; every callback is empty.
/// </summary>
public class ItemMesh : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
