/*
 * A regular enemy that steps downward by half its speed after each wait, and does not move while
 * an object named sakuya_clock(Clone) exists. At zero hp it gives the player its score and one
 * special-attack charge, spawns an explosion and removes itself. Reaching DefenseLine instead
 * shakes the camera and costs one health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int hp;
    public GameObject explosion;
    public Player player;
    public float speed;
    public int score;
    public bool bossenemy;
    public string EnemyType;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        StartCoroutine(moving());
        if (GameManager.instance.bossbattle)
        {
            bossenemy = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            player.score += score;
            player.specialattack++;
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
    void OnBecameInvisible()
    {
        
    }

    void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.transform.name == "DefenseLine")
        {
            MainCamera.instance.ShakeCamera();
            player.health--;
            Destroy(this.gameObject);
        }
    }


    IEnumerator moving()
    {
        while (true)
        {
            yield return new WaitForSeconds(30 * Time.deltaTime);
            if (GameObject.Find("sakuya_clock(Clone)") == null)
            {
                transform.Translate(0, -0.5f * speed, 0);
            }
               
        }
    }
}
