using UnityEngine;

/// <summary>
/// Mirrors WallColors with its own palette, read at WallColors.currentColorNumber. The palette
/// needs an entry for every index WallColors can store, up to 8.
/// </summary>
public class WallColors2 : MonoBehaviour {


	//Change Wall Colors
	public Color[] colors;
	public static Color currentColor2;
	float currentColor;
	
	//Change Walls Colors to a Specific Color
	public Transform[] walls;
	
	public static bool changeColor2 = false;

	// Use this for initialization
	void Start () 
	{		
		//Set to Color of Random Number
		currentColor2 = colors[ WallColors.currentColorNumber ];
	}
	
	// Update is called once per frame
	void Update () 
	{
		// setColor is cleared by WallColors, not here.
		if(WallColors.setColor == true)
		{		
			//Determine colors by currentColor number
			currentColor2 = colors[ WallColors.currentColorNumber ];

			//Loop through all walls
			foreach (Transform child in walls) 
			{	

				//Change specific wall to a random color
				child.GetComponent<SpriteRenderer>().color = currentColor2;


			}
		}

		if(WallColors.changeColor == true)
		{

			//Determine colors by currentColor number
			currentColor2 = colors[ WallColors.currentColorNumber ];

			//LERP the CHANGE OF COLOR
			foreach (Transform child in walls) 
			{	
				// Uses the same 5% per-frame rate as WallColors, so both sets of walls move
				// together.
				child.GetComponent<SpriteRenderer>().color = Color.Lerp(child.GetComponent<SpriteRenderer>().color, currentColor2, 0.05f);
			}

		}


		//Force display of player random color on menu
		if(Gameplay.gameOn == false)
		{
			
			//Loop through all walls
			foreach (Transform child in walls) 
			{					
				//Determine colors by currentColor number
				currentColor2 = colors[ WallColors.currentColorNumber ];
				
				// On the menu, the walls snap every frame to the colour for the stored index.
				child.GetComponent<SpriteRenderer>().color = currentColor2;
				
			}

		}




	}
}
