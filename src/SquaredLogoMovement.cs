using UnityEngine;

/// <summary>
/// Moves the logo around the rectangle xMin..xMax, yMin..yMax in the order right, up, left, down,
/// then repeats. Only one direction flag is true at a time.
/// </summary>
public class SquaredLogoMovement : MonoBehaviour {


	public float speed;

	bool goRight = true;

	bool goLeft;

	bool goUp;

	bool goDown;

	public float xMin;

	public float yMin;

	public float xMax;

	public float yMax;

	//Change Logo Colors
	public Color[] colors;
	Color currentColor;

	//Change Logo Colors to a Specific Color
	public Transform[] logos;

	//Change Color Timer
	float changeTimer;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		//Slide Logo Around the Square: Right, Up, Left, Down

		if(goRight == true)
		{
			
			//Move Logo Left To Right
			if(transform.localPosition.x < xMax)
			{
				// speed is a distance per frame, not per second.
				transform.localPosition = new Vector3(transform.localPosition.x + speed, transform.localPosition.y, transform.localPosition.z);
			}
			else 
			{
				// Snapping to the corner stops overshoot from building up over laps. The next
				// leg's block below runs in this same frame.
				transform.localPosition = new Vector3(xMax, transform.localPosition.y, transform.localPosition.z);

				goRight = false;

				goUp = true;

			}
		}

		if(goUp == true)
		{
			
			//Move Logo Bottom To Top
			if(transform.localPosition.y < yMax)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed, transform.localPosition.z);
			}
			else 
			{
				transform.localPosition = new Vector3(transform.localPosition.x, yMax, transform.localPosition.z);
				
				goUp = false;
				
				goLeft = true;
				
			}
		}


		if(goLeft == true)
		{
			
			//Move Logo Right To Left
			if(transform.localPosition.x > xMin)
			{
				transform.localPosition = new Vector3(transform.localPosition.x - speed, transform.localPosition.y, transform.localPosition.z);
			}
			else 
			{
				transform.localPosition = new Vector3(xMin, transform.localPosition.y, transform.localPosition.z);
				
				goLeft = false;
				
				goDown = true;
				
			}
		}

		if(goDown == true)
		{
			
			//Move Logo Top To Bottom
			if(transform.localPosition.y > yMin)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - speed, transform.localPosition.z);
			}
			else 
			{
				transform.localPosition = new Vector3(transform.localPosition.x, yMin, transform.localPosition.z);
				
				goDown = false;
				
				goRight = true;
				
			}
		}


		//Change Color Timer
		changeTimer = changeTimer + Time.deltaTime;

		// Every half second, each logo picks its own random colour and jumps 75% of the way to it.
		// colors must not be empty.
		if(changeTimer > 0.5f)
		{
			//Loop through all logos
			foreach (Transform child in logos) 
			{	
				//Change color to a random color
				currentColor = colors[ Random.Range(0, colors.Length) ];
				
				//Change specific logo to a random color
				child.GetComponent<SpriteRenderer>().color = Color.Lerp(child.GetComponent<SpriteRenderer>().color, currentColor, 0.75f);
			}

			changeTimer = 0;
		}





	}
}
