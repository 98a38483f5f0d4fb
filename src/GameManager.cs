/*
 * Runs the main play loop. It spawns the player, updates the HUD every frame and watches the enemy
 * generator's field timer. Once that timer is full and no enemies are alive, it switches to a boss
 * fight, and it moves to the next stage when no object tagged Boss remains. The sixth boss clear
 * is a win and health reaching zero is a loss. Both freeze time, show the end panel and add the
 * run score to the stored Power total. Other scripts reach it through the static instance and read
 * its pause flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start; its timecount, fieldtimecount and livingenemycount drive the
    /// progress bar and the stage transitions.
    /// </summary>
    EnemyGenerator EnemyGenerator;

    /// <summary>
    /// True from the start of the boss phase until no Boss-tagged object remains.
    /// </summary>
    public bool bossbattle;

    public Slider Progressbar;
    public Image Fill;
    public Image flashpanel;
    public GameObject panel;
    public GameObject GameOverPanel;
    public Text wintext;
    public static GameManager instance;
    /// <summary>
    /// Zero-based; the HUD shows stage + 1, and value 5 means the final boss is up.
    /// </summary>
    public int stage;

    public Player player;
    public GameObject playercharacter;
    public Text healthdisplay;
    public Text scoredisplay;
    public Text stagedisplay;
    public Text statusdisplay;
    public Text bossdisplay;

    /// <summary>
    /// Read by Player to block firing; also makes the next Escape press quit.
    /// </summary>
    public bool pause;
    public GameObject PausePanel;

    private void Awake()
    {
        // Android keeps the screen awake at fullscreen 720x1280; other platforms get a 540x960
        // window with the cursor confined to it.
        if (Application.platform == RuntimePlatform.Android)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Screen.SetResolution(720, 1280, true); //screen fix
        }
        else
        {
            Screen.SetResolution(540, 960, false);
            Cursor.lockState = CursorLockMode.Confined;
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        stage = 0;

        Instantiate(playercharacter, new Vector3(0, -3.24f, 0), Quaternion.identity);
        // Instantiate is synchronous, so the new clone can be found by its Player tag in the same
        // frame.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        EnemyGenerator = GameObject.Find("EnemyGenerator").GetComponent<EnemyGenerator>();
        BGMManager.instance.PlaySound(BGMManager.instance.Field1BGM);

        panel.SetActive(false);
        // The bar first measures field time; ScreenFlash later rescales it to the boss timer.
        Progressbar.maxValue = EnemyGenerator.fieldtimecount;
        Progressbar.minValue = 0;
        Progressbar.value = 0;
        Fill.color = Color.green;
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is checked before the pause toggle, so the Escape press that pauses does not also
        // quit. Only a later press while paused quits.
        if (pause && Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause = true;
            PausePanel.SetActive(true);
            Time.timeScale = 0;
        }

        // The active-panel check makes this run once, so the score is banked a single time even
        // though Update keeps running.
        if (player != null && player.health <= 0 && !GameOverPanel.activeSelf) //게임오버
        {
            player.health = 0;
            pause = true;
            GameOverPanel.SetActive(true);
            wintext.text = "GAME OVER\nPOWER " + player.score + "\nGET";
            Time.timeScale = 0;
            // Adds this run's score to the persistent Power total that the upgrade screens spend.
            PlayerPrefs.SetInt("Power",  PlayerPrefs.GetInt("Power") + player.score);
        }

        //UI
        Progressbar.value = EnemyGenerator.timecount;
        healthdisplay.text = "HP : " + player.health;
        scoredisplay.text = "POWER : " + player.score;
        stagedisplay.text = "STAGE " + (stage + 1);
        if (bossbattle && GameObject.FindGameObjectWithTag("Boss") != null)
        {
            statusdisplay.text = "BOSS";
            bossdisplay.text = GameObject.FindGameObjectWithTag("Boss").GetComponent<Boss>().bossname;
        }
        else
        {
            statusdisplay.text = "FIELD";
            bossdisplay.text = null;
        }

        //보스전전환
        if (EnemyGenerator.timecount >= EnemyGenerator.fieldtimecount && !bossbattle && EnemyGenerator.livingenemycount == 0)
        {
            // This fires only after the field timer is full and every enemy is gone. Setting
            // bossbattle stops it from repeating.
            BGMManager.instance.StopSound();

            bossbattle = true;
            BGMManager.instance.PlayBossSound();
            StartCoroutine(ScreenFlash());
            EnemyGenerator.StartCoroutine(EnemyGenerator.BossGen());
            Fill.color = Color.red;
        }

        //보스 클리어 후 다음스테이지
        if (bossbattle && GameObject.FindGameObjectWithTag("Boss") == null)
        {
            // Stages 0–4 run the same steps and differ only in music. For example, clearing the
            // boss at stage 2 gives stage 3, +1 HP and Field4BGM.
            if (stage == 0)
            {
                stage += 1;
                player.health += 1;
                bossbattle = false;
                BGMManager.instance.StopSound();
                BGMManager.instance.PlaySound(BGMManager.instance.Field2BGM);
                Fill.color = Color.green;
                // Leftovers are destroyed and the timer is reset before the field spawner
                // restarts, so the boss condition cannot trip again at once.
                ClearEnemy();
                EnemyGenerator.timecount = 0;
                EnemyGenerator.StartCoroutine(EnemyGenerator.EnemyGen());
            }
            else if (stage == 1)
            {
                stage += 1;
                player.health += 1;
                bossbattle = false;
                BGMManager.instance.StopSound();
                BGMManager.instance.PlaySound(BGMManager.instance.Field3BGM);
                Fill.color = Color.green;
                ClearEnemy();
                EnemyGenerator.timecount = 0;
                EnemyGenerator.StartCoroutine(EnemyGenerator.EnemyGen());
            }
            else if (stage == 2)
            {
                stage += 1;
                player.health += 1;
                bossbattle = false;
                BGMManager.instance.StopSound();
                BGMManager.instance.PlaySound(BGMManager.instance.Field4BGM);
                Fill.color = Color.green;
                ClearEnemy();
                EnemyGenerator.timecount = 0;
                EnemyGenerator.StartCoroutine(EnemyGenerator.EnemyGen());
            }
            else if (stage == 3)
            {
                stage += 1;
                player.health += 1;
                bossbattle = false;
                BGMManager.instance.StopSound();
                BGMManager.instance.PlaySound(BGMManager.instance.Field5BGM);
                Fill.color = Color.green;
                ClearEnemy();
                EnemyGenerator.timecount = 0;
                EnemyGenerator.StartCoroutine(EnemyGenerator.EnemyGen());
            }
            else if (stage == 4)
            {
                stage += 1;
                player.health += 1;
                bossbattle = false;
                BGMManager.instance.StopSound();
                BGMManager.instance.PlaySound(BGMManager.instance.Field6BGM);
                Fill.color = Color.green;
                ClearEnemy();
                EnemyGenerator.timecount = 0;
                EnemyGenerator.StartCoroutine(EnemyGenerator.EnemyGen());
            }
            else if (stage == 5 && !GameOverPanel.activeSelf) //All Clear
            {
                // Final clear. Time is frozen and the score is banked like a game over, but with a
                // WIN message.
                BGMManager.instance.StopSound();
                ClearEnemy();
                pause = true;
                wintext.text = "WIN\nPOWER " + player.score + "\nGET";
                GameOverPanel.SetActive(true);
                Time.timeScale = 0;
                PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power") + player.score);
            }

        }

    }
    /// <summary>
    /// This and the next two coroutines only toggle or tint the shared panel and finish after one
    /// frame.
    /// </summary>
    public IEnumerator BlackScreen()
    {
        panel.SetActive(true);
        panel.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
        yield return null;
    }
    public IEnumerator RedScreen()
    {
        panel.SetActive(true);
        panel.GetComponent<Image>().color = new Color(1, 0, 0, 0.2f);
        yield return null;
    }
    public IEnumerator BlackScreenEnd()
    {
        panel.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Runs two red/black cycles, each colour held for 30 frames' worth of the current deltaTime,
    /// about 0.5 s at 60 fps. The bar is then rescaled to the boss timer.
    /// </summary>
    public IEnumerator ScreenFlash()
    {
        panel.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            Color color = Color.red;
            color.a = 0.5f;
            flashpanel.color = color;
            yield return new WaitForSeconds(30 * Time.deltaTime);

            color = Color.black;
            color.a = 0.5f;
            flashpanel.color = color;
            yield return new WaitForSeconds(30 * Time.deltaTime);

        }
        panel.SetActive(false);
        Progressbar.maxValue = EnemyGenerator.bossbattletimecount;
        Progressbar.value = 0;
    }

    /// <summary>
    /// Destroys every entry in the generator's LivingEnemylist.
    /// </summary>
    public void ClearEnemy()
    {
        for (int a = 0; a < EnemyGenerator.LivingEnemylist.Length; a++)
        {
            Destroy(EnemyGenerator.LivingEnemylist[a]);
        }
    }
}
