/*
 * Plays the explosion sound once, shrinks the object by 0.1 per frame while wider than 0.1, and
 * destroys it shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Playsound());
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localScale.x > 0.1)
        {
            transform.localScale = new Vector3(transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, 0);
        }
    }
    IEnumerator Playsound()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.Explosion);
        // 30 frames at the current deltaTime.
        yield return new WaitForSeconds(0.5f * 60 * Time.deltaTime);
        Destroy(this.gameObject);
    }
}
