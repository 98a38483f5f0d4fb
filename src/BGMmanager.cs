/*
 * Keeps one AudioSource on this object and exposes play, stop, pause and unpause calls on it
 * through the static instance set in Awake. Boss music runs as a coroutine that plays an intro
 * clip once, then switches to the boss clip just before the intro ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    public AudioClip Field1BGM;
    public AudioClip Field2BGM;
    public AudioClip Field3BGM;
    public AudioClip Field4BGM;
    public AudioClip Field5BGM;
    public AudioClip Field6BGM;
    public AudioClip Intro;
    public AudioClip Bossbattle;

    AudioSource myAudio;

    /// <summary>
    /// Only the first BGMManager to wake assigns this, and later ones leave it unchanged.
    /// </summary>
    public static BGMManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start() // Start is called before the first frame update
    {
        // The sound methods need Start to have run first, because myAudio is set only here.
        myAudio = gameObject.GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip audioclip) // Used to play any sound
    {
        myAudio.clip = audioclip;
        myAudio.Play();
    }
    
    public void StopSound()
    {
        myAudio.Stop();
    }

    public void PlayBossSound() 
    {
        StartCoroutine(BossBattle(Intro, Bossbattle));
    }

    public void PauseSound()
    {
        myAudio.Pause();
    }

    public void UnpauseSound()
    {
        myAudio.UnPause();
    }

    void Update()
    {
        
    }

    IEnumerator BossBattle(AudioClip intro, AudioClip audioclip)
    {
        myAudio.PlayOneShot(intro);
        // Waits 0.15 s less than the intro's length, so a 3 s intro hands over at 2.85 s and
        // leaves no gap before the boss clip.
        yield return new WaitForSeconds(intro.length - .15f);
        myAudio.clip = audioclip;
        myAudio.Play();
    }
}
