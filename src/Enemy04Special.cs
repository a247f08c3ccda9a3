using UnityEngine;

/// <summary>
/// Grows and shrinks both the object's scale and the SphereCollider radius by the same step, so the
/// frost area follows the visible size.
/// </summary>
public class Enemy04Special : MonoBehaviour
{
    //	Enemy script for the special frost enemy 04
    //	The special gameobject is what grows and shrinks and the area of effect of the frost spead - defined by the radius
    private GameObject enemySquare;
    private SphereCollider enemySquareCollider;
    private float speed = .002f;
    private bool grow;
    private bool shrink;

    void Start()
    {
        //initialize gameobject and area of effect radius size as well as a rate of the speed it grows and shrinks at
        enemySquare = gameObject;
        // Requires a SphereCollider on this object; without one the next line throws.
        enemySquareCollider = transform.GetComponent<SphereCollider>();
        enemySquareCollider.radius = 2.75f;
        grow = true;
    }

    void Update()
    {
        //grow the area of effect and size of the object up to a certain threshold
        if (grow)
        {
            // A new step of 0.001 to 0.003 is drawn each growing frame, and the last value drawn
            // is reused for every shrinking frame.
            speed = Random.Range(.001f, .003f);
            // Only y is tested; x and z change by the same amount, so they stay in step with it.
            if (enemySquare.transform.localScale.y <= .2f)
            {
                enemySquareCollider.radius += speed;
                enemySquare.transform.localScale = new Vector3(enemySquare.transform.localScale.x + speed, enemySquare.transform.localScale.y + speed, enemySquare.transform.localScale.z + speed);
            }

            else
            {
                // Scale has just gone past 0.2, so the shrink branch below may already run in this
                // same frame.
                grow = false;
                shrink = true;
            }
        }

        //make the object and area of effect smaller down to a certain threshold
        if (shrink)
        {
            // Shrinks until scale y falls under 0.1, so the size swings roughly between 0.1 and
            // 0.2.
            if (enemySquare.transform.localScale.y >= .1f)
            {
                enemySquareCollider.radius -= speed;
                enemySquare.transform.localScale = new Vector3(enemySquare.transform.localScale.x - speed, enemySquare.transform.localScale.y - speed, enemySquare.transform.localScale.z - speed);
            }

            else
            {
                grow = true;
                shrink = false;
            }
        }
    }
}
