/*
 * Places the enemy just outside the camera view on a randomly chosen side and at a random height,
 * then moves it across by Gameplay.enemySpeed each physics step. It is destroyed with an explosion
 * and glass-break sound once it passes a bound on the far side, or with an explosion alone
 * whenever the static Gameplay.collided flag is set.
 */
using UnityEngine;

public class Enemy06Script : MonoBehaviour
{
    //	This script is similar to other enemies the only difference is the color so no notes added
    private GameObject enemy;
    public GameObject explosion;

    private int chooseSpawn;
    private bool left = false;
    private bool right = false;

    private float boundsLeft;
    private float boundsRight;

    void Start()
    {
        enemy = this.gameObject;
        chooseSpawn = Random.Range(0, 100);

        // Random.Range with ints excludes 100, so 0 to 49 picks left and 50 to 99 picks right, an
        // even split.
        if (chooseSpawn < 50)
        {
            left = true;
        }

        else
        {
            right = true;
        }

        if (left)
        {
            enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0f, 35f));
            enemy.transform.position = new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f), enemy.transform.position.z);
            // The bound is -0.5 times the spawn x, so a spawn at x = -10 gives boundsRight = 5 on
            // the opposite side.
            boundsRight = enemy.transform.position.x + enemy.transform.position.x * -1.5f;
        }

        if (right)
        {
            enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0f, 35f));
            enemy.transform.position = new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f), enemy.transform.position.z);
            boundsLeft = enemy.transform.position.x + enemy.transform.position.x * -1.5f;
        }
    }

    void FixedUpdate()
    {
        // The step is a fixed amount per physics step and is not scaled by time.
        if (right)
        {
            enemy.transform.position = new Vector3(enemy.transform.position.x - Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
        }

        if (left)
        {
            enemy.transform.position = new Vector3(enemy.transform.position.x + Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
        }

        if (left && enemy.transform.position.x > boundsRight)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            // Destroy takes effect after this step, so the sound call below still runs.
            Destroy(this.gameObject);
            AudioManager.Instance.PlayGlassBreak();
        }

        if (right && enemy.transform.position.x < boundsLeft)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            AudioManager.Instance.PlayGlassBreak();
        }

        if (Gameplay.collided)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
