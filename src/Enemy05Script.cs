using UnityEngine;

/// <summary>
/// Same movement as the other enemies, but the exit point uses 1.55 rather than 1.5.
/// </summary>
public class Enemy05Script : MonoBehaviour
{
    //  Enemy script for enemies 05's
    //  This script places them out of screen and gets then moving based on a random selection.
    private GameObject enemy;
    public GameObject explosion;

    private int chooseSpawn;
    private bool left;
    private bool right;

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

        //if the 05 enemey is set to spawn in the left place it and pick a random position on the Y to start
        if (left)
        {
            // Spawns three quarters of a screen width beyond the left edge at a depth of 35 from
            // the camera.
            enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0f, 35f));
            enemy.transform.position = new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f), enemy.transform.position.z);
            // Factor -1.55 gives -0.55 times the spawn x: -10 gives 5.5, a little further than the
            // enemies using 1.5.
            boundsRight = enemy.transform.position.x + enemy.transform.position.x * -1.55f;
        }

        //if the 05 enemy is set to spawn in the right place it and pick a random position on the Y to start
        if (right)
        {
            enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0f, 35f));
            enemy.transform.position = new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f), enemy.transform.position.z);
            // Spawn x of 10 gives an exit point of -5.5.
            boundsLeft = enemy.transform.position.x + enemy.transform.position.x * -1.55f;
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
        if (left && enemy.transform.position.x > boundsRight)
        {
            // The explosion is created at the position the enemy reached this step, before it is
            // removed.
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            AudioManager.Instance.PlayGlassBreak();
        }

        //bounds for the right that destory the gameobject and generate  an explosion on reaching a certain amount on the X
        if (right && enemy.transform.position.x < boundsLeft)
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
