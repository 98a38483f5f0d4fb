using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet2Explosion : MonoBehaviour
{
    public int damage;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Playsound());
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, 6);
    }

    IEnumerator Playsound()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.Bullet2Explosion);
        // The lifetime is 50 times the current frame delta, so it scales with frame rate at spawn.
        yield return new WaitForSeconds(50 * Time.deltaTime);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Damage lands once on each enemy that enters the trigger during the explosion's lifetime.
    /// </summary>
    void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.CompareTag("Enemy"))
        {
            Other.gameObject.GetComponent<Enemy>().hp -= damage;
        }
    }
}
