/*
 * Holds the sound-effect clips and plays them through this object's AudioSource via the static
 * instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip Explosion;
    public AudioClip Bullet1;
    public AudioClip Bullet2;
    public AudioClip Bullet2Explosion;
    public AudioClip Bullet3;
    public AudioClip BulletReady;
    public AudioClip Spellcard;
    public AudioClip ticktock;
    AudioSource myAudio;
    public static SoundManager instance;
    private void Awake()
    {
        // Only the first instance is kept; later ones never replace it.
        if (instance == null)  
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        myAudio = gameObject.GetComponent<AudioSource>();
    }
    public void PlaySound(AudioClip audioclip)
    {
        // PlayOneShot lets several effects overlap on the one source.
        myAudio.PlayOneShot(audioclip);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
