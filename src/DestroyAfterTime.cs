using UnityEngine;

public class DestroyAfterTime : MonoBehaviour 
{
	float timer;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer = timer + Time.deltaTime;

		// Removes the object a little over two seconds after it appears, counted in scaled time.
		if(timer > 2)
		{
			Destroy(gameObject);
		}
	}
}
