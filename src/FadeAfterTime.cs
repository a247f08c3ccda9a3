/*
 * Keeps the object opaque for howLong seconds, then lowers its alpha by deltaTime/speed each
 * frame. Once the alpha falls below zero, it destroys the material and the object.
 */
using UnityEngine;

public class FadeAfterTime : MonoBehaviour 
{
	public GameObject border;
	
	Color color;
	
	bool goDown = false;
	
	float timer = 0;

	public float howLong;

	public float speed = 1;

	bool done = false;

	// Use this for initialization
	void Start () 
	{
		border = gameObject;
		
		color = border.GetComponent<Renderer> ().material.color;
		
		color.a = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(done == false)
		{
			timer = timer + Time.deltaTime;
			
			//Set Color
			border.GetComponent<Renderer>().material.color = color;
			
			//Start Fading Out
			if(timer >= howLong)
			{
				goDown = true;
			}
			
			// Gameplay.stopTime pauses only the fade, because the timer above keeps counting. With
			// speed 1, the fade takes about one second.
			if(goDown == true && Gameplay.stopTime == false)
			{
				color.a = color.a - (Time.deltaTime / speed);
			}

			if(color.a < 0)
			{
				done = true;
			}
		}

		if(done == true)
		{
			Destroy(border.GetComponent<Renderer>().material);
			Destroy(border);
			
		}



	}
}
