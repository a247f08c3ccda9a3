using UnityEngine;

public class Enemy03Script : MonoBehaviour
{
    //  Enemy script for enemies 02's and 03's
    //  This script places them out of screen and gets then moving based on a random selection.
    private GameObject enemy;
    public GameObject explosion;

    private int chooseSpawn;
    private bool left = false;
    private bool right = false;

    private float boundsLeft;
    private float boundsRight;

    void Start()
    {
        //initialize enemy and randomly pick they direction they will randomly spawn
        enemy = this.gameObject;
        chooseSpawn = Random.Range(0, 100);

        if (chooseSpawn < 50)
        {
            left = true;
        }

        else
        {
            right = true;
        }

        //if the 03 enemy is set to spawn in the left place it and pick a random position on the Y to start
        if (left)
        {
            enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0f, 35f));
            enemy.transform.position = new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f), enemy.transform.position.z);
            // Same as -0.5 times the spawn x: a spawn x of -10 gives 5.
            boundsRight = enemy.transform.position.x + enemy.transform.position.x * -1.5f;
        }

        //if the 03 enemy is set to spawn in the right place it and pick a random position on the Y to start

        if (right)
        {
            // Viewport x of 1.75 places the enemy three quarters of a screen width right of the
            // visible area.
            enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0f, 35f));
            enemy.transform.position = new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f), enemy.transform.position.z);
            boundsLeft = enemy.transform.position.x + enemy.transform.position.x * -1.5f;
        }
    }

    void FixedUpdate()
    {
        //give the enemy horizontal movement right
        if (right)
        {
            enemy.transform.position = new Vector3(enemy.transform.position.x - Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
        }

        //give the enemy horizontal movement left
        if (left)
        {
            enemy.transform.position = new Vector3(enemy.transform.position.x + Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
        }

        //bounds for the left that destory the gameobject and generate  an explosion on reaching a certain amount on the X
        if (left && enemy.transform.position.x > boundsRight + boundsRight * 0.1f)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            AudioManager.Instance.PlayGlassBreak();
        }

        //bounds for the right that destory the gameobject and generate  an explosion on reaching a certain amount on the X

        if (right && enemy.transform.position.x < boundsLeft + boundsLeft * 0.1f)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            AudioManager.Instance.PlayGlassBreak();
        }

        //if the player hits an enemy play the explosion and destroy the enemy gameobject
        if (Gameplay.collided)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
