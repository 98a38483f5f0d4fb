using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Clock : MonoBehaviour
{
    public float endtime;
    // Start is called before the first frame update
    void Start()
    {
        BGMManager.instance.PauseSound();
        SoundManager.instance.PlaySound(SoundManager.instance.ticktock);
        StartCoroutine(TimeStop());
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator TimeStop()
    {
        // The pause length is endtime multiplied by the frame delta at start, not seconds.
        yield return new WaitForSeconds(endtime * Time.deltaTime);
        BGMManager.instance.UnpauseSound();
        Destroy(this.gameObject);
    }
}
