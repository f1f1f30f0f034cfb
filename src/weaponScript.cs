using UnityEngine;

public class weaponScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 100 degrees per second around Y (50 times 2).
		transform.Rotate(new Vector3(0,50, 0) * Time.deltaTime * 2);
	}
}
