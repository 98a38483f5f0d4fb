/*
 * A player bullet that plays its sound when spawned, climbs at speed units per second unless an
 * object named sakuya_clock(Clone) exists, and is removed only when it leaves the screen.
 */
using UnityEngine;

public class Bullet3 : MonoBehaviour
{
    public float speed;
    Player player;
    public int damage;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.Bullet3);
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("sakuya_clock(Clone)") == null)
        {
            transform.Translate(0, speed * Time.deltaTime, 0);
        }
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.CompareTag("Enemy"))
        {
            // The bullet is not destroyed here, so it passes through and damages every Enemy it
            // touches.
            Other.gameObject.GetComponent<Enemy>().hp -= damage;
        }
    }
}
