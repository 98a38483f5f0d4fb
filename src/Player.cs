/*
 * Controls the player ship. Awake turns stored upgrade levels into bonuses and Start applies them
 * to health and speed. Update keeps the ship on screen, moves it sideways toward the pointer or
 * touch, and fires basic and special shots. Movement and firing stop while a sakuya_clock clone
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    private Vector3 vector;

    public float speed;
    public GameObject[] bulletlist;
    GameObject bullet;

    public bool canshoot = true;
    GameManager gamemanager;

    public int health;
    public int score;
    public int specialattack;
    bool canspecial;

    public int HpBonus;
    public float MoveBonus;
    public int AttackBonus;
    public int CooldownBonus;

    public static Player instance;
    private void Awake()
    {
        instance = this;
        HpBonus = PlayerPrefs.GetInt("HpUp") * 2;
        // For example, MoveUp 3 gives 1 + 0.6 = 1.6× speed.
        MoveBonus = 1f + (PlayerPrefs.GetInt("MoveUp") * 2f / 10f); //업그레이드값2, 최대10
        AttackBonus = PlayerPrefs.GetInt("ASUP");
        CooldownBonus = PlayerPrefs.GetInt("CoolUp") * 2; //업그레이드값 2, 최대 50
    }
    // Start is called before the first frame update
    void Start()
    {
        gamemanager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Time.timeScale = 1;

        // For example, HpUp 4 gives 10 + 8 = 18 starting health.
        health = 10 + HpBonus; //hp upgrade

        score = 0;

        bullet = bulletlist[0];
        speed *= MoveBonus; //movespeed upgrade

    }

    // Update is called once per frame
    void Update()
    {
        //keeps player inside camera
        Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
        // Clamping in viewport space (0–1 on each axis) keeps the ship inside the camera view at
        // any resolution.
        if (pos.x < 0.0f) pos.x = 0.0f;
        if (pos.x > 1.0f) pos.x = 1.0f;
        if (pos.y < 0.0f) pos.y = 0.0f;
        if (pos.y > 1.0f) pos.y = 1.0f;
        transform.position = Camera.main.ViewportToWorldPoint(pos);
        
        // Mouse input is ignored while any touch is active, so touch devices use only the branch
        // below.
        if (Input.GetMouseButton(0)&&Input.touchCount==0&&GameObject.Find("sakuya_clock(Clone)")==null)//소거이펙트 중에는 조작X
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, transform.position.y, 0), speed * Time.deltaTime);
        }
        if (Input.touchCount >= 1 && GameObject.Find("sakuya_clock(Clone)") == null)//모바일 터치이동
        {
            // The newest touch sets the target X, and the ship's Y never changes.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(Camera.main.ScreenToWorldPoint(Input.GetTouch(Input.touchCount-1).position).x, transform.position.y, 0), speed * Time.deltaTime);
        }

        if (Input.GetButton("Fire1")||Input.touchCount>=1)
        {
            if (canshoot && !gamemanager.pause && GameObject.Find("sakuya_clock(Clone)") == null)
            {
                canshoot = false;
                StartCoroutine(ShootBullet());
            }
        }

        //기본공격 -> 특수공격 게이지
        if (!canspecial && specialattack >= 30 - CooldownBonus)
        {
            // The threshold is 30 minus CooldownBonus; for example, CoolUp 5 gives 20. The flag
            // makes the ready sound play once per fill.
            canspecial = true;
            SoundManager.instance.PlaySound(SoundManager.instance.BulletReady);
        }

        if (Input.GetButton("Fire2")||Input.touchCount>=2)
        {
            if (specialattack >= 30 - CooldownBonus && !gamemanager.pause && GameObject.Find("sakuya_clock(Clone)") == null)
            {
                // Resetting the counter empties the gauge, which ShootSlider shows.
                canspecial = false;
                specialattack = 0;
                StartCoroutine(ShootBullet2());
            }
        }
    }
    IEnumerator ShootBullet()
    {

        bullet = bulletlist[0];
        Instantiate(bullet, transform.position, Quaternion.identity);
        // The delay is (10 − AttackBonus) frames' worth of deltaTime; for example, ASUP 4 waits 6
        // × deltaTime before canshoot is set again.
        yield return new WaitForSeconds((10-AttackBonus)*Time.deltaTime); //공격속도 업그레이드 %
        canshoot = true;
    }
    IEnumerator ShootBullet2()
    {
        bullet = bulletlist[1];
        Instantiate(bullet, transform.position, Quaternion.identity);
        yield return null;
    }

}
