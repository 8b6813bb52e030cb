using UnityEngine;

/// <summary>
/// Starts spinning one degree per physics step once anything enters its trigger, and never stops.
/// </summary>
public class Rotation : MonoBehaviour {

	private bool rotationenabled;

    // Use this for initialization
    void Start () {
        rotationenabled = false;		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(rotationenabled == true)
		{
			transform.Rotate(0, 0, 1);
		}
	}
	void OnTriggerEnter2D(Collider2D target) {
		rotationenabled = true;
		Debug.LogError ("Collision");
	}
}
