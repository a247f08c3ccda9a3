/*
 * Makes the attached object pulse in size between lowScale and highScale. Start turns growth on,
 * and then each frame adds or subtracts speed on all three axes. Only the y scale decides when the
 * direction reverses.
 */
using UnityEngine;

public class ExpandContract : MonoBehaviour 
{
	GameObject thingToShrink;

	bool grow = false;

	bool shrink = false;

	public float lowScale;

	public float highScale;

	public float speed = 0.002f;

	// Use this for initialization
	void Start () 
	{
		thingToShrink = gameObject;

		grow = true;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Object Will Grow Bigger
		if(grow == true)
		{
			// The check comes before the step, so the scale overshoots by up to one step; with y
			// 1.999, highScale 2 and speed 0.002, it reaches 2.001 before reversing.
			if(thingToShrink.transform.localScale.y <= highScale)
			{
				thingToShrink.transform.localScale = new Vector3(thingToShrink.transform.localScale.x + speed, thingToShrink.transform.localScale.y + speed, thingToShrink.transform.localScale.z + speed);
			}
			else
			{
				// Because the shrink block below is checked afterwards, it runs in this same frame
				// and takes the first step down at once.
				grow = false;
				shrink = true;
			}
		}

		//Object Will Grow Smaller
		if(shrink == true)
		{
			if(thingToShrink.transform.localScale.y >= lowScale)
			{
				thingToShrink.transform.localScale = new Vector3(thingToShrink.transform.localScale.x - speed, thingToShrink.transform.localScale.y - speed, thingToShrink.transform.localScale.z - speed);
			}
			else
			{
				grow = true;
				shrink = false;
			}
		}
	}
}
