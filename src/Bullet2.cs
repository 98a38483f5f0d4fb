using UnityEngine;

public class Bullet2 : MonoBehaviour
{
    public float speed;
    Player player;
    public GameObject explosion;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.Bullet2);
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

    /// <summary>
    /// This shot does no damage itself; it spawns an explosion that deals the damage.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) // a trigger collided with this object
    {
        // Only Enemy-tagged colliders trigger the explosion, and the bullet is consumed on the
        // first hit.
        if (other.tag == "Enemy")
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject); // destroyed this bullet
        }
    }
}
