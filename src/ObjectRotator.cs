using UnityEngine;

/// <summary>
/// Spins its object around the Y axis at 10 degrees per second of scaled time.
/// </summary>
public class ObjectRotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

            // Scales with deltaTime, so the spin speed does not depend on frame rate.
            transform.Rotate(0, 10 * Time.deltaTime, 0);

     
	}
}
