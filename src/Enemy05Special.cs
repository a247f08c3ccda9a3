using UnityEngine;

public class Enemy05Special : MonoBehaviour
{
    //	Enemy script for the special frost enemy 05
    //	This script allows the frost enemy to go invisible from the game and reapear.
    private GameObject enemy;
    private Color enemyColor;

    private float timer = 0f;
    private bool visible = true;
    private float time = .5f;


    void Start()
    {
        enemy = this.gameObject;
        // Keeps a copy of the colour; alpha changes only take effect when the copy is written back
        // to the material.
        enemyColor = enemy.GetComponent<Renderer>().material.color;
        enemyColor.a = 1f;
    }

    void Update()
    {
        //make the gameobject invisible
        if (enemyColor.a >= .15f && visible)
        {
            // Alpha falls at 2 per second, so fading from 1 to about 0.15 takes roughly 0.43
            // seconds.
            enemyColor.a -= Time.deltaTime * 2;
            enemy.GetComponent<Renderer>().material.color = enemyColor;
        }

        else if (visible)
        {
            // The same timer is shared with the reappear branch below; each branch adds to it only
            // in its own phase.
            timer += Time.deltaTime;
            if (timer >= time)
            {
                visible = false;
                timer = 0f;
            }
        }

        //make the gameobject reapear
        if (enemyColor.a <= 1f && !visible)
        {
            enemyColor.a += Time.deltaTime * 2;
            enemy.GetComponent<Renderer>().material.color = enemyColor;
        }

        else if (!visible)
        {

            timer += Time.deltaTime;
            if (timer >= time)
            {
                visible = true;
                timer = 0f;
            }
        }
    }
}
