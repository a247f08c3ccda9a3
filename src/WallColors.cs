using UnityEngine;

/// <summary>
/// Tints the walls and publishes the chosen palette index in currentColorNumber. WallColors2 uses
/// that index to pick its matching colour.
/// </summary>
public class WallColors : MonoBehaviour 
{
	//Change Wall Colors
	public Color[] colors;
	public static Color currentColor;

	//Change Walls Colors to a Specific Color
	public Transform[] walls;
	public Color white;

	public static bool changeColor = false;

	public static int currentColorNumber;

	//Used to Set Color Once
	public static bool setColor;

	/// <summary>
	/// One timer is shared by the atomic, point and menu cycles.
	/// </summary>
	float changeTimer;

	// Use this for initialization
	void Start () 
	{

		// colors must hold at least nine entries, because the index lookups below read colors[0]
		// to colors[8].
		currentColor = colors[ Random.Range(0, colors.Length) ];
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Set Random Color at Beginning
		if(setColor == true)
		{
			//Loop through all walls
			foreach (Transform child in walls) 
			{	
				//Change specific wall to a random color
				child.GetComponent<SpriteRenderer>().color = currentColor;
			}

			//Change the currentColor Variable
			currentColor = colors[ Random.Range(0, colors.Length)];
			
			//Check the White is always index 0 in array and set value to 0
			if(currentColor == colors[0])
			{currentColorNumber = 0;}

			// The index is found by comparing colour values. If two entries are equal, the later
			// index wins, and a colour past index 8 leaves the previous number in place.
			if(currentColor == colors[1])
			{currentColorNumber = 1;}
			
			if(currentColor == colors[2])
			{currentColorNumber = 2;}
			
			if(currentColor == colors[3])
			{currentColorNumber = 3;}
			
			if(currentColor == colors[4])
			{currentColorNumber = 4;}
			
			if(currentColor == colors[5])
			{currentColorNumber = 5;}
			
			if(currentColor == colors[6])
			{currentColorNumber = 6;}
			
			if(currentColor == colors[7])
			{currentColorNumber = 7;}
			
			if(currentColor == colors[8])
			{currentColorNumber = 8;}

			// setColor is a one-shot request. The walls get the colour picked earlier, while
			// currentColorNumber now names the newly picked one.
			setColor = false;
			changeTimer = 0;
		}


		//Will Change Color Every 0.15 seconds when power-up for change atomic is active
		if(PlayerScript.power04 == true)
		{
			//Change Color Timer
			changeTimer = changeTimer + Time.deltaTime;

			//LERP the CHANGE OF COLOR
			foreach (Transform child in walls) 
			{	
				// During atomic mode, a new target is picked every 0.15 s and the walls move 15%
				// toward it each frame.
				child.GetComponent<SpriteRenderer>().color = Color.Lerp(child.GetComponent<SpriteRenderer>().color, currentColor, 0.15f);
			}

			//Reset Timer and Change Color
			if(changeTimer > 0.15f)
			{
				//Change the currentColor Variable
				currentColor = colors[ Random.Range(0, colors.Length) ];

				//Check the White is always index 0 in array and set value to 0
				if(currentColor == colors[0])
				{
					currentColorNumber = 0;
				}
				
				if(currentColor == colors[1])
				{
					currentColorNumber = 1;
				}
				
				if(currentColor == colors[2])
				{
					currentColorNumber = 2;
				}
				
				if(currentColor == colors[3])
				{
					currentColorNumber = 3;
				}
				
				if(currentColor == colors[4])
				{
					currentColorNumber = 4;
				}
				
				if(currentColor == colors[5])
				{
					currentColorNumber = 5;
				}
				
				if(currentColor == colors[6])
				{
					currentColorNumber = 6;
				}
				
				if(currentColor == colors[7])
				{
					currentColorNumber = 7;
				}
				
				if(currentColor == colors[8])
				{
					currentColorNumber = 8;
				}
				
				// A point's colour request is used up while atomic mode runs.
				changeColor = false;
				
				changeTimer = 0;
			}
		}

		//Will Change Wall Colors If A Point Announces Change While not in Atomic Mode
		//Change Wall Color Lerp Is Triggered When the Player Hit A Point
		if(changeColor == true && PlayerScript.power04 == false)
		{
			//Change Color Timer
			changeTimer = changeTimer + Time.deltaTime;

			//LERP the CHANGE OF COLOR
			foreach (Transform child in walls) 
			{	
				// After a point, the walls drift 5% per frame toward the colour picked at the
				// previous change. After 0.5 s the next target is picked and the request ends.
				child.GetComponent<SpriteRenderer>().color = Color.Lerp(child.GetComponent<SpriteRenderer>().color, currentColor, 0.05f);
			}

			//Reset Timer and Change Color
			if(changeTimer > 0.5f)
			{
				//Change the currentColor Variable
				currentColor = colors[ Random.Range(0, colors.Length) ];

				//Check the White is always index 0 in array and set value to 0
				if(currentColor == colors[0])
				{
					currentColorNumber = 0;
				}
				
				if(currentColor == colors[1])
				{
					currentColorNumber = 1;
				}
				
				if(currentColor == colors[2])
				{
					currentColorNumber = 2;
				}
				
				if(currentColor == colors[3])
				{
					currentColorNumber = 3;
				}
				
				if(currentColor == colors[4])
				{
					currentColorNumber = 4;
				}
				
				if(currentColor == colors[5])
				{
					currentColorNumber = 5;
				}
				
				if(currentColor == colors[6])
				{
					currentColorNumber = 6;
				}
				
				if(currentColor == colors[7])
				{
					currentColorNumber = 7;
				}
				
				if(currentColor == colors[8])
				{
					currentColorNumber = 8;
				}

				changeColor = false;

				changeTimer = 0;
			}
		}



		//Cycle Random Wall Colors On Main Menu
		if(Gameplay.gameOn == false)
		{

			//Force to Change False when game is off
			changeColor = false;

			//Change Color Timer
			changeTimer = changeTimer + Time.deltaTime;
			
			// The 1.6 s check is the one that decides. Resetting to 1.15 then gives a change every
			// 0.45 s. Each wall gets its own colour, and currentColorNumber ends on the last
			// wall's.
			if(changeTimer > 0.25f && changeTimer > 1.6f)
			{
				//Loop through all walls
				foreach (Transform child in walls) 
				{					
					//Change the currentColor Variable
					currentColor = colors[ Random.Range(0, colors.Length) ];
					
					//Check the White is always index 0 in array and set value to 0
					if(currentColor == colors[0])
					{
						currentColorNumber = 0;
					}
					
					if(currentColor == colors[1])
					{
						currentColorNumber = 1;
					}
					
					if(currentColor == colors[2])
					{
						currentColorNumber = 2;
					}
					
					if(currentColor == colors[3])
					{
						currentColorNumber = 3;
					}
					
					if(currentColor == colors[4])
					{
						currentColorNumber = 4;
					}
					
					if(currentColor == colors[5])
					{
						currentColorNumber = 5;
					}
					
					if(currentColor == colors[6])
					{
						currentColorNumber = 6;
					}
					
					if(currentColor == colors[7])
					{
						currentColorNumber = 7;
					}
					
					if(currentColor == colors[8])
					{
						currentColorNumber = 8;
					}
					
					//Change specific wall to a random color
					child.GetComponent<SpriteRenderer>().color = currentColor;
				}
				
				changeTimer = 1.15f;
			}
		}


	}
}
