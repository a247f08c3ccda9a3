using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns by speed degrees around z every frame, so the spin rate follows the frame rate.
		gameObject.transform.Rotate(0,0,speed);
	}
}
