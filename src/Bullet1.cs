/*
 * A player bullet that plays its sound when spawned and climbs along its local up axis unless an
 * object named sakuya_clock(Clone) exists. It subtracts damage from an enemy it touches and
 * vanishes on that hit or off screen.
 */
using UnityEngine;

public class Bullet1 : MonoBehaviour
{
    public float speed;
    Player player;
    public int damage;
    
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.Bullet1);
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.Find("sakuya_clock(Clone)") == null)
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
            // Any Enemy-tagged collider must carry an Enemy component.
            Other.gameObject.GetComponent<Enemy>().hp -= damage;
            Destroy(gameObject);
        }
    }
}
