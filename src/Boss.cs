/*
 * Runs a boss. It loses one hp per Bullet-tagged hit, but only when not invincible and no regular
 * enemies are alive, and it flashes red on each hit. At zero hp it starts an end-screen effect
 * through GameManager, awards score scaled by stage, spawns an explosion and removes itself. When
 * EnemyGenerator's spell count reaches the last spell card, a circle grows in steps and then spins
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
    public int hp;
    public GameObject explosion;
    public Player player;
    public bool invincible = true;
    SpriteRenderer spriterenderer;
    public GameObject[] Spellcardlist;
    public GameObject Spellcard;   
    public Boss instance;
    public GameObject Circle;
    public GameObject BossSpeicial;
    EnemyGenerator enemygenerator;
    public string bossname;
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        enemygenerator = GameObject.Find("EnemyGenerator").GetComponent<EnemyGenerator>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // Spellcardlist needs at least one entry, and the first becomes the current spell card.
        Spellcard = Spellcardlist[0];
        spriterenderer = GetComponent<SpriteRenderer>();
        if(bossname == "REMILIA")
        {
            GameManager.instance.StartCoroutine(GameManager.instance.RedScreen());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            GameManager.instance.StartCoroutine(GameManager.instance.BlackScreenEnd());
            // Example: on stage 2 the reward is 500 * (2 + 1) = 1500.
            player.score += 500 * (GameManager.instance.stage + 1);
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
        // With three spell cards this fires once BossSpellCount reaches 2, and the activeSelf
        // check stops the coroutine from being restarted every frame.
        if(enemygenerator.BossSpellCount + 1 == Spellcardlist.Length && !Circle.activeSelf)
        {
            StartCoroutine(ActiveCircle());
        }
        if (Circle.activeSelf)
        {
            Circle.transform.Rotate(0, 0, 2);
        }
    }
    void OnTriggerEnter2D(Collider2D Other)
    {
       
        if (Other.CompareTag("Bullet") && !invincible && enemygenerator.livingenemycount == 0)
        {
            StartCoroutine(flashcolor());
            hp--;
        }
    }

    IEnumerator flashcolor()
    {
        if (hp > 0)
        {
            spriterenderer.color = Color.red;
            yield return new WaitForSeconds(10 * Time.deltaTime);
            spriterenderer.color = Color.white;
        }
    }

    IEnumerator ActiveCircle()
    {
        GameManager.instance.StartCoroutine(GameManager.instance.BlackScreen());
        Circle.SetActive(true);
        Circle.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        while(Circle.transform.localScale.x <= 1.7)
        {
            Circle.transform.localScale = new Vector3(Circle.transform.localScale.x + 0.1f, Circle.transform.localScale.y + 0.1f, 0);
            yield return new WaitForSeconds(5 * Time.deltaTime);
        }
    }
}
