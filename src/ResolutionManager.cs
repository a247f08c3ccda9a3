/*
 * Adjusts the layout to the screen shape once at start. It compares the main camera's aspect ratio
 * (width over height) with a fixed list of known ratios, within 0.01, to pick an inspector-set
 * factor, then multiplies the x scale of toScale objects and the x position of toReposition and
 * toCenter objects by it. An unmatched ratio falls back to 1.5.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour {

    public Transform[] toScale;
    public Transform[] toReposition;
    public Transform[] toCenter;

    public float scale4x5;
    public float scale3x4;
    public float scale2x3;
    public float scale10x16;
    public float scale9x16;
    public float scale16x9;
    public float scale3x5;
    public float scaleNOOKTablet;
    public float scaleNOOKTablet2;

    float scaleFactor;


	void Start () {
        
        CalculateAspectRatio();
        foreach(Transform objectToScale in toScale)
        {
            // Only x is scaled; y and z keep their values.
            objectToScale.localScale = new Vector3(objectToScale.localScale.x * scaleFactor, objectToScale.localScale.y,objectToScale.localScale.z);
        }
        foreach (Transform objectToRe in toReposition)
        {
            objectToRe.position = new Vector3(objectToRe.position.x * scaleFactor, objectToRe.position.y, objectToRe.position.z);
        }
        foreach (Transform objectToRe in toCenter)
        {
            // Same x multiplication as toReposition.
            objectToRe.position = new Vector3(objectToRe.position.x * scaleFactor, objectToRe.position.y, objectToRe.position.z);
        }
	}
	

	void Update () {

	}

    /// <summary>
    /// Checks run in order and the first match wins, so with a 0.01 tolerance nearby entries
    /// overlap: an aspect of 0.66 is 0.006 from 0.6660 and takes scale2x3, even though it is also
    /// within 0.01 of 0.6587.
    /// </summary>
    void CalculateAspectRatio()
    {
        if (Mathf.Abs(Camera.main.aspect - (0.8003731f)) < 0.01f) {
            scaleFactor = scale4x5;
        }

        else if (Mathf.Abs(Camera.main.aspect - (3f / 4f)) < 0.01f)
        {
            scaleFactor = scale3x4;
        }

        else if (Mathf.Abs(Camera.main.aspect - (0.6660448f)) < 0.01f) //..666667
        {
            scaleFactor = scale2x3;
        }

        else if (Mathf.Abs(Camera.main.aspect - (10f / 16f)) < 0.01f)
        {
            scaleFactor = scale10x16;
        }
        else if (Mathf.Abs(Camera.main.aspect - (0.5634328f)) < 0.01f)   // ..5625
        {
            scaleFactor = scale9x16;
        }

        else if (Mathf.Abs(Camera.main.aspect - 1.777778f) < 0.01f)
        {
            scaleFactor = scale16x9;
        }

        else if (Mathf.Abs(Camera.main.aspect - 0.6007463f) < 0.01f)
        {
            scaleFactor = scale3x5;
        }

        else if (Mathf.Abs(Camera.main.aspect - 0.5858209f) < 0.01f)
        {
            scaleFactor = scaleNOOKTablet;
        }
        else if (Mathf.Abs(Camera.main.aspect - 0.5391791f) < 0.01f)
        {
            scaleFactor = scaleNOOKTablet2;
        }
        else if (Mathf.Abs(Camera.main.aspect - .6586621f) < 0.01f)
        {
            scaleFactor = scale10x16;
        }
        else if (Mathf.Abs(Camera.main.aspect - .6486486f) < 0.01f)
        {
            scaleFactor = scale3x5;
        }

        else
        {
            print("Aspect Ratio not found");
            scaleFactor = 1.5f;
        }    

    }
}
