using UnityEngine;

/// <summary>
/// colors must hold at least one entry. A new random target is picked every two seconds.
/// </summary>
public class TitleScreenButtonColors : MonoBehaviour {

	//Change Button Colors
	public Color[] colors;
	public static Color currentColor;
	
	//Change Button Colors to a Specific Color
	public Transform[] buttons;

	//Change Color Timer
	float changeTimer = 2;

	// Use this for initialization
	void Start () 
	{

		currentColor = colors[ Random.Range(0, colors.Length) ];
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		//Change Color Timer
		changeTimer = changeTimer + Time.deltaTime;
		
		//LERP the CHANGE OF COLOR
		foreach (Transform child in buttons) 
		{	
			// Moves 3% of the remaining distance each frame, so the easing speed depends on frame
			// rate.
			child.GetComponent<SpriteRenderer>().color = Color.Lerp(child.GetComponent<SpriteRenderer>().color, currentColor, 0.03f);
		}

		//Change Button Colors
		if(changeTimer > 2f)
		{
			//Spawn Color Palette
			currentColor = colors[ Random.Range(0, colors.Length) ];
			
			changeTimer = 0;
		}


	}
}
