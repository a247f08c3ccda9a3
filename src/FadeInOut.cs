/*
 * Pulses the object's alpha between 0.5 and 1 forever by deltaTime/5 per frame, so each half cycle
 * lasts about 2.5 seconds.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour 
{
	
	public GameObject border;
	
	Color color;
	
	bool goUp;
	
	bool goDown = true;
	
	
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
		
		//Set Color
		border.GetComponent<Renderer>().material.color = color;
		
		
		// The bounds are checked before the step, so the alpha can pass 0.5 or 1 slightly for one
		// frame.
		if(color.a <= 0.5f)
		{
			
			goDown = false;
			
			goUp = true;
			
		}
		
		
		if(color.a >= 1f)
		{
			
			goUp = false;
			
			goDown = true;
			
		}
		
		
		
		if(goDown == true)
		{
			
			color.a = color.a - (Time.deltaTime / 5);
			
		}
		
		
		if(goUp == true)
		{
			
			color.a = color.a + (Time.deltaTime / 5);
			
		}
		
	}
	
	

}
