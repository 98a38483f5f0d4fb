/*
 * Runs per-object pattern behaviour chosen by a type string. Start launches coroutines that change
 * the Enemy component's speed, steer the object, or spawn copies of its first child, while Update
 * handles the one pattern that splits when a clock object appears. Waits are a count multiplied by
 * Time.deltaTime, so their length in seconds follows the frame time when each wait starts. Several
 * patterns pause or trigger on a scene object named sakuya_clock(Clone), and spawning stops once
 * EnemyGenerator's time count reaches its boss battle count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spellcard : MonoBehaviour
{
    GameObject spellcard;
    Enemy enemy;

    public int GenMin;
    public int GenMax;
    /// <summary>
    /// Compared by exact string in Start and Update, so a value that matches no branch starts no
    /// pattern.
    /// </summary>
    public string type;

    SpriteRenderer spriterenderer;

    float angle;
    Vector3 Targetvector;

    /// <summary>
    /// Keeps SakuyaSpell2 to a single split, because the clock object stays present for many
    /// frames.
    /// </summary>
    private bool cansplit = true;

    void Start()
    {
        enemy = GetComponent<Enemy>();
        spriterenderer = GetComponent<SpriteRenderer>();
        // Each branch is tested on its own. A delay of 120 means 120 times the current frame time,
        // about 2 seconds at 60 frames per second.
        if (type == "CirnoSpell1")
        {
            spriterenderer.color = new Color(0, Random.value, 1f, 1f);
            StartCoroutine(DelayMoving(1f, 120f));
            
        }
        if (type == "RumiaSpell2")
        {
            spriterenderer.color = new Color(Random.value, Random.value, Random.value, 1f);
        }
        if (type == "MeirinSpell3")
        {
            StartCoroutine(DelayMoving(1f, 35f));
        }
        if (type == "PachouliSpell1")
        {
            StartCoroutine(IncreasingSpeed(0.25f, 30f));
        }
        if (type == "PachouliSpell2")
        {
            StartCoroutine(DelayMoving(1.5f, 60f));
        }
        if (type == "SakuyaSpell3")
        {
            StartCoroutine(AngleMoving());
        }
        if (type == "RemiliaSpell1")
        {
            StartCoroutine(IncreasingSpeed(0.25f, 30f));
        }
        if (type == "RemiliaSpell3")
        {
            StartCoroutine(DelayMoving(2.5f, 9f));
        }
        if (type == "RemiliaSpell4")
        {
            // These two types need a first child to use as the spawn template; 30 instead of 60
            // halves the spawn interval.
            StartCoroutine(MakingEnemy(transform.GetChild(0).gameObject, 60f));
        }
        if (type == "RemiliaSpell5")
        {
            StartCoroutine(MakingEnemy(transform.GetChild(0).gameObject, 30f));
        }
    }

    void Update()
    {
        if(type == "SakuyaSpell2")
        {
            if(GameObject.Find("sakuya_clock(Clone)") != null)
            {
                if (cansplit)
                {
                    cansplit = false;
                    // Random.Range with int arguments returns 10 to 179, so the two fragments
                    // appear after a random wait.
                    StartCoroutine(Split(transform.GetChild(0).gameObject, Random.Range(10, 180)));
                }
            }
        }
    }

    IEnumerator AngleMoving()
    {
        // Picks the left or the right point at y 2, faces it and travels there, then does the same
        // toward a random point on the y -3.9 line.
        int temprandom = Random.Range(0, 2);
        if (temprandom == 1)
        {
            Targetvector = new Vector3(-2.7f, 2f, transform.position.z);
        }
        else if (temprandom == 0)
        {
            Targetvector = new Vector3(2.7f, 2f, transform.position.z);
        }
        // getAngle measures from +y toward +x. Negating it and adding 180 makes rotation 0 mean
        // facing down: a target straight below gives 180, so the rotation is 0.
        transform.eulerAngles = new Vector3(0, 0, -getAngle(transform.position.x, transform.position.y, Targetvector.x, Targetvector.y) + 180);

        while (true)
        {
            yield return new WaitForSeconds(30f * Time.deltaTime);

            // While the clock object exists the object does not move, but the loop keeps polling
            // so movement resumes afterwards.
            if(GameObject.Find("sakuya_clock(Clone)") == null)
            {
                transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), Targetvector, 40f * Time.deltaTime);
            }
            // MoveTowards lands exactly on the target once it is within one step, so exact
            // equality ends this leg.
            if(transform.position == Targetvector)
            {
                break;
            }
        }
        Vector3 Targetvector2 = new Vector3(Random.Range(-2.7f, 2.7f), -3.9f, transform.position.z);
        transform.eulerAngles = new Vector3(0, 0, -getAngle(transform.position.x, transform.position.y, Targetvector2.x, Targetvector2.y) + 180);

        while (true)
        {
            yield return new WaitForSeconds(30f * Time.deltaTime);
            if (GameObject.Find("sakuya_clock(Clone)") == null)
            {
                transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), Targetvector2, 40f * Time.deltaTime);
            }
            if (transform.position == Targetvector2)
            {
                break;
            }
        }
    }

    IEnumerator DelayMoving(float speed, float delay)
    {
        yield return new WaitForSeconds(delay*Time.deltaTime);
        // Sets the speed once after the wait; it does not add to it.
        enemy.speed = speed;
    }
    IEnumerator IncreasingSpeed(float speed, float delay)
    {
        // The loop never ends on its own; speed grows by the step every interval for as long as
        // the coroutine runs.
        while(true)
        {
            yield return new WaitForSeconds(delay * Time.deltaTime);
            enemy.speed += speed;
        }
    }

    IEnumerator Split(GameObject split, float delay)
    {
        yield return new WaitForSeconds(delay*Time.deltaTime);
        // Copies of the first child are placed 0.3 units to either side and then activated, so the
        // child can stay inactive as a template.
        Instantiate(split, new Vector3(transform.position.x - 0.3f, transform.position.y, transform.position.z), Quaternion.identity).SetActive(true);
        Instantiate(split, new Vector3(transform.position.x + 0.3f, transform.position.y, transform.position.z), Quaternion.identity).SetActive(true);
    }

    /// <summary>
    /// The parameter hides the enemy field. The condition is checked before each spawn, so one copy
    /// appears at once if the boss time has not been reached, and none appear if it has.
    /// </summary>
    IEnumerator MakingEnemy(GameObject enemy, float delay)
    {
        while(EnemyGenerator.instance.timecount < EnemyGenerator.instance.bossbattletimecount)
        {
            Instantiate(enemy, transform.position, Quaternion.identity).SetActive(true);
            yield return new WaitForSeconds(delay*Time.deltaTime);
        }
    }

    float getAngle(float x1, float y1, float x2, float y2)
    {
        float tempX = x2 - x1;
        float tempY = y2 - y1;
        // Arguments are passed as x then y, the reverse of the usual Atan2 order, so the result is
        // the angle from +y in degrees: a target straight to the right returns 90.
        float r = Mathf.Atan2(tempX, tempY);
        float angle = r * (180 / Mathf.PI);
        return angle;
    }
}
