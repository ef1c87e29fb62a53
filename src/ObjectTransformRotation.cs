/*
 * Turns the object tagged Player about its own x axis by 10 or -10 degrees per call; the two
 * methods that pass zero angles leave it unchanged.
 */
using UnityEngine;

public class ObjectTransformRotation : MonoBehaviour {
	bool up = false;
	bool dwn= false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ObjectRotationupDwn()
	{
		GameObject.FindGameObjectWithTag ("Player").transform.Rotate (10f, 0f, 0.0f);
  	}
	public void ObjectRotationupUp()
	{
		GameObject.FindGameObjectWithTag ("Player").transform.Rotate (0.0f, 0f, 0.0f);
	}

	public void ObjectRotationdwnDWN()
	{
		GameObject.FindGameObjectWithTag ("Player").transform.Rotate (-10f, 0f, 0f);
	}
	public void ObjectRotationdwnUP()
	{
		GameObject.FindGameObjectWithTag ("Player").transform.Rotate (0.0f, 0f, 0.0f);
	}
}
