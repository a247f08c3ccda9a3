using UnityEngine;

public class FadeInAfterTime : MonoBehaviour 
{
	public GameObject border;
	
	Color color;
	
	bool goUp = false;
	
	float timer = 0;
	
	public float howLong;

	public float speed = 1;

	bool done = false;

	public float max;

	// Use this for initialization
	void Start () 
	{
		border = gameObject;
		
		color = border.GetComponent<Renderer> ().material.color;
		
		// Starts fully transparent and is never destroyed.
		color.a = 0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(done == false)
		{
			timer = timer + Time.deltaTime;
			
			//Set Color
			border.GetComponent<Renderer>().material.color = color;
			
			//Start Fading In
			if(timer >= howLong)
			{
				goUp = true;
			}
			
			if(goUp == true)
			{
				// Unlike the fade-out, this keeps going while time is stopped.
				color.a = color.a + (Time.deltaTime / speed);
			}
			
			// The last alpha written stays at or below max, because the step that passes max is
			// never applied.
			if(color.a > max)
			{
				done = true;
			}
		}



	}
}
