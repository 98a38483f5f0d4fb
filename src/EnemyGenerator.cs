/*
 * Spawns enemies for the current stage on eight fixed lanes at the top of the field, then runs the
 * boss's spellcard phases. Start finds the player and GameManager and starts EnemyGen. With no
 * boss battle, EnemyGen spawns waves each tick until timecount, advanced every frame by Update,
 * reaches fieldtimecount. BossGen instantiates the stage's boss, resets timecount and restarts
 * EnemyGen, which takes the boss branch if GameManager reports a boss battle. In that branch
 * timecount also times each spellcard phase, and the phase's type string picks the spawn pattern.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    /// <summary>
    /// Full enemy prefab pool. EnemyGen copies a stage-specific subset into Enemylist using indices
    /// up to 8, so stage 5 needs at least nine entries here.
    /// </summary>
    public GameObject[] Enemy;
    /// <summary>
    /// Prefabs the field branch picks from at random. For a stage above 5 it keeps whatever it
    /// already held.
    /// </summary>
    public GameObject[] Enemylist;
    /// <summary>
    /// Reused spawn position. Each pattern overwrites it with Set before every Instantiate.
    /// </summary>
    Vector3 EnemyPosition;
    int enemycount = 8;
    /// <summary>
    /// Loop counter shared by the spawn loops of both branches and reset to zero before each of
    /// them.
    /// </summary>
    int currentenemycount;
    int currentenemymovecount;
    /// <summary>
    /// Inside EnemyGen, locals of the same name hide these public limits. Wave sizes there come
    /// from the spellcard's GenMin/GenMax or from the stage number.
    /// </summary>
    public int EnemygenMin;
    public int EnemygenMax;
    public GameObject[] LivingEnemylist;
    public Player player;
    float Enemygenrate;
    /// <summary>
    /// Wave size drawn each tick. The spawn loop keeps adding lanes while the lane count is below
    /// it, so a fractional value rounds up.
    /// </summary>
    float randenemygen;
    /// <summary>
    /// Seconds since the last reset, advanced in Update. BossGen and each spellcard change set it
    /// to zero, so it times both the field phase and the current spellcard.
    /// </summary>
    public float timecount;
    /// <summary>
    /// Length of the field phase, compared against timecount in the field loop.
    /// </summary>
    public float fieldtimecount;
    /// <summary>
    /// Length of each spellcard phase, compared against timecount in the boss loop.
    /// </summary>
    public float bossbattletimecount;
    public int livingenemycount;
    GameManager gamemanager;
    public bool canEnemyGen = true;
    public GameObject[] Bosslist;
    /// <summary>
    /// Holds the prefab from Bosslist and is then replaced by the spawned instance, which the
    /// patterns move around.
    /// </summary>
    GameObject Boss;
    /// <summary>
    /// Boss component found by tag when the boss branch starts. Its Spellcard and Spellcardlist
    /// drive the phases.
    /// </summary>
    Boss BossStatus;
    Spellcard BossSpell;
    /// <summary>
    /// Index of the current spellcard in Spellcardlist. BossGen resets it to 0.
    /// </summary>
    public int BossSpellCount;
    /// <summary>
    /// Set in Start so other scripts can reach this generator.
    /// </summary>
    public static EnemyGenerator instance;
    void Start()
    {
        // The scene needs an object tagged Player and one named GameManager when this runs.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        instance = this;
        gamemanager = GameObject.Find("GameManager").GetComponent<GameManager>();
        StartCoroutine(EnemyGen());
    }
    void Update()
    {
        timecount += Time.deltaTime;
        // Rescanned by tag every frame, so the count reflects the enemies alive in this frame.
        LivingEnemylist = GameObject.FindGameObjectsWithTag("Enemy");
        livingenemycount = LivingEnemylist.Length;
    }
    public IEnumerator BossGen()
    {
        BossSpellCount = 0;
        // The stage number indexes Bosslist directly, so Bosslist needs an entry for every stage
        // that is reached.
        Boss = Bosslist[GameManager.instance.stage];
        Boss = Instantiate(Boss, new Vector3(0.1f, 4.5f, 0), Quaternion.identity);
        // Waits 120 frames' worth of the current deltaTime before the phase clock restarts. At 60
        // fps that is 2 * 60 * (1/60) = 2 seconds.
        yield return new WaitForSeconds(2 * 60 * Time.deltaTime);
        timecount = 0;
        // The restarted EnemyGen takes the boss branch only if gamemanager.bossbattle is already
        // true. Otherwise the field loop runs again.
        StartCoroutine(EnemyGen());
    }
    public IEnumerator EnemyGen()
    {
        if (gamemanager.bossbattle)
        {
            // Looks the boss up by tag rather than through the Boss field, so an object tagged
            // Boss must exist at this point.
            BossStatus = GameObject.FindGameObjectWithTag("Boss").GetComponent<Boss>();
            BossSpell = BossStatus.Spellcard.GetComponent<Spellcard>();
            // Step counter for the patterns that walk across lanes. It resets at every spellcard
            // change.
            int BossSpellTemp = 0;
            // The boss stays invincible through every spellcard and only becomes vulnerable after
            // the last one times out.
            BossStatus.invincible = true;
            // Each pass runs one volley of the current pattern. Phase changes are checked only at
            // the top of a pass, so a long pattern such as SakuyaSpell1 finishes before the next
            // spellcard can start.
            while (GameObject.FindGameObjectWithTag("Boss") != null)
            {
                if (GameObject.FindGameObjectWithTag("Boss") == null)
                {
                    break;
                }
                // With a list of 4 spellcards, counts 1, 2 and 3 switch patterns, and count 4 ends
                // the loop with the boss vulnerable. The sound plays on reaching index 3, the last
                // card.
                if (timecount >= bossbattletimecount)
                {
                    BossSpellCount += 1;
                    BossSpellTemp = 0;
                    if (BossSpellCount == BossStatus.Spellcardlist.Length)
                    {
                        BossStatus.invincible = false;
                        break;
                    }
                    if (BossSpellCount == BossStatus.Spellcardlist.Length - 1)
                    {
                        SoundManager.instance.PlaySound(SoundManager.instance.Spellcard);
                    }
                    BossStatus.Spellcard = BossStatus.Spellcardlist[BossSpellCount];
                    BossSpell = BossStatus.Spellcard.GetComponent<Spellcard>();
                    timecount = 0;
                }
                // The spellcard's type string selects the pattern. Every branch waits before
                // spawning, except RemiliaSpell5, which spawns first and waits afterwards.
                if(BossSpell.type == "Normal")
                {
                    // Waits 60 frames at the current deltaTime, so the real delay varies with
                    // frame rate.
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    // The eight lanes. Removing each picked lane keeps the chosen lanes distinct.
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    // Drawn between the spellcard's limits. The loop below fills lanes until their
                    // count reaches or passes this value.
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        // Lane n sits at x = -1.7 + 0.45n, so lanes 0 to 7 run from -1.7 to 1.45.
                        // Lane 4 lands at 0.1, the boss's spawn x.
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if(BossSpell.type == "CirnoSpell1")
                {
                    yield return new WaitForSeconds(2 * 60 * Time.deltaTime);
                    currentenemycount = 0;
                    // Fills all eight lanes in each volley, one volley every 120 frames.
                    while (currentenemycount < 8)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * currentenemycount, 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "RumiaSpell2")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    // Only one Special object is kept alive: a new BossSpeicial spawns only when
                    // no object tagged Special is found.
                    if (GameObject.FindGameObjectWithTag("Special") == null)
                    {
                        Instantiate(BossStatus.BossSpeicial, new Vector3(0, 6, 0), Quaternion.identity);
                    }
                    // After that, it runs the same random distinct-lane volley as the Normal type.
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "MeirinSpell1")
                {
                    yield return new WaitForSeconds(0.5f * 60 * Time.deltaTime);
                    // Teleports the boss to lane BossSpellTemp and spawns there, then does the
                    // same at the mirrored lane 7 - BossSpellTemp. Steps 0 to 4 give the lane
                    // pairs (0,7), (1,6), (2,5), (3,4) and (4,3).
                    Boss.transform.position = new Vector3(-1.7f + 0.45f * BossSpellTemp, Boss.transform.position.y, Boss.transform.position.z);
                    EnemyPosition.Set(-1.7f + 0.45f * BossSpellTemp, 3.8f, 0);
                    Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    yield return new WaitForSeconds(0.5f * 60 * Time.deltaTime);
                    Boss.transform.position = new Vector3(-1.7f + 0.45f * (7 - BossSpellTemp), Boss.transform.position.y, Boss.transform.position.z);
                    EnemyPosition.Set(-1.7f + 0.45f * (7 - BossSpellTemp), 3.8f, 0);
                    Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    BossSpellTemp += 1;
                    // Wraps after step 4 so the sweep repeats.
                    if (BossSpellTemp > 4)
                    {
                        BossSpellTemp = 0;
                    }
                }
                else if (BossSpell.type == "MeirinSpell2")
                {
                    yield return new WaitForSeconds(2 * 60 * Time.deltaTime);
                    // Random x of (0..33 - 16) / 10, which spans -1.6 to 1.7.
                    Boss.transform.position = new Vector3((Random.Range(0f, 33f) - 16f) / 10f, Boss.transform.position.y, Boss.transform.position.z);
                    currentenemycount = 0;
                    var i = 0;
                    var temprandom = Random.Range(0, 8);
                    List<Color> ColorList = new List<Color>() { new Color(1, 0, 0, 1), new Color(1, 0.5f, 0, 1), new Color(1, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 0, 1, 1) };
                    // Five pairs flank the boss at x ± 0.9, descending 0.5 per row from y 3.8 to
                    // 1.8. Each row is tinted by ColorList[i], so the prefab needs a
                    // SpriteRenderer.
                    while (currentenemycount < 5)
                    {
                        EnemyPosition.Set(Boss.transform.position.x-0.9f, 3.8f + i * -0.5f, 0);
                        var temp1 = Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        temp1.GetComponent<SpriteRenderer>().color = ColorList[i];
                        EnemyPosition.Set(Boss.transform.position.x + 0.9f, 3.8f + i * -0.5f, 0);
                        var temp2 = Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        temp2.GetComponent<SpriteRenderer>().color = ColorList[i];
                        currentenemycount++;
                        i++;
                    }
                }
                else if (BossSpell.type == "MeirinSpell3")
                {
                    yield return new WaitForSeconds(2.5f * 60 * Time.deltaTime);
                    Boss.transform.position = new Vector3((Random.Range(0f, 33f) - 16f) / 10f, Boss.transform.position.y, Boss.transform.position.z);
                    // Spawns at the boss and grows the object by 1 in x and y each step until x
                    // reaches 10. From a scale of 1 that takes 9 steps of about 5 frames each.
                    var temp = Instantiate(BossStatus.Spellcard, Boss.transform.position, Quaternion.identity);
                    while(temp.transform.localScale.x < 10)
                    {
                        yield return new WaitForSeconds(5 * Time.deltaTime);
                        temp.transform.localScale = new Vector3(temp.transform.localScale.x + 1, temp.transform.localScale.y + 1, temp.transform.localScale.z);
                    }
                }
                else if (BossSpell.type == "PachouliSpell1")
                {
                    // PachouliSpell1 to 3 run the same random-lane volley as Normal. They differ
                    // only through the spellcard's GenMin/GenMax and its prefab.
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "PachouliSpell2")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "PachouliSpell3")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "PachouliSpell4")
                {
                    // 20f / 60f * 60 reduces to 20 frames of deltaTime.
                    yield return new WaitForSeconds(20f / 60f * 60 * Time.deltaTime);
                    // Fixed lanes 0, 3 and 7, at x -1.7, -0.35 and 1.45.
                    EnemyPosition.Set(-1.7f, 3.8f, 0);
                    Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    EnemyPosition.Set(-0.35f, 3.8f, 0);
                    Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    EnemyPosition.Set(1.45f, 3.8f, 0);
                    Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                }
                else if (BossSpell.type == "SakuyaSpell1")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    // Spawns the Clock special at the origin and sets its endtime to 5 * 60 right
                    // away.
                    var clock = Instantiate(BossStatus.BossSpeicial, new Vector3(0, 0, 0), Quaternion.identity);
                    clock.GetComponent<Clock>().endtime = 5 * 60;
                    // Three rows of five at y 3.8, 2.8 and 1.8 and x -1.7, -0.8, 0.1, 1.0 and 1.9,
                    // one spawn every 20 frames, followed by a 300-frame pause.
                    for (int i = 0; i < 5; i++)
                    {
                        EnemyPosition.Set(-1.7f + 0.9f * i, 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        yield return new WaitForSeconds(20f / 60f * 60 * Time.deltaTime);
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        EnemyPosition.Set(-1.7f + 0.9f * i, 2.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        yield return new WaitForSeconds(20f / 60f * 60 * Time.deltaTime);
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        EnemyPosition.Set(-1.7f + 0.9f * i, 1.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        yield return new WaitForSeconds(20f / 60f * 60 * Time.deltaTime);
                    }
                    yield return new WaitForSeconds(5 * 60 * Time.deltaTime);
                }
                else if (BossSpell.type == "SakuyaSpell2")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    // Two rows of four. The first row is at x -1.7, -0.8, 0.1 and 1.0. A second
                    // later the second row comes at -1.25, -0.35, 0.55 and 1.45, which fall
                    // between the first row's spawns.
                    for (int i = 0; i < 4; i++)
                    {
                        EnemyPosition.Set(-1.7f + 0.9f * i, 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    }
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    for (int i = 0; i < 4; i++)
                    {
                        EnemyPosition.Set(-1.25f + 0.9f * i, 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    }
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    // Clock with endtime 3 * 60, followed by a 420-frame pause before the next
                    // volley.
                    var clock = Instantiate(BossStatus.BossSpeicial, new Vector3(0, 0, 0), Quaternion.identity);
                    clock.GetComponent<Clock>().endtime = 3 * 60;
                    yield return new WaitForSeconds(7 * 60 * Time.deltaTime);
                }
                else if (BossSpell.type == "SakuyaSpell3")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    var clock = Instantiate(BossStatus.BossSpeicial, new Vector3(0, 0, 0), Quaternion.identity);
                    clock.GetComponent<Clock>().endtime = 3 * 60;
                    // Twelve spawns at random boss positions, 15 frames apart.
                    for (int i = 0; i < 12; i++)
                    {
                        Boss.transform.position = new Vector3((Random.Range(0f, 33f) - 16f) / 10f, Boss.transform.position.y, Boss.transform.position.z);
                        Instantiate(BossStatus.Spellcard, Boss.transform.position, Quaternion.identity);
                        yield return new WaitForSeconds(0.25f * 60 * Time.deltaTime);
                    }
                    // Returns the boss to its BossGen spawn point and fires Spellcardlist[0], the
                    // first spellcard prefab, four times, a second apart.
                    Boss.transform.position = new Vector3(0.1f, 4.5f, 0);
                    for (int i=0; i<4; i++)
                    {
                        Instantiate(BossStatus.Spellcardlist[0], Boss.transform.position, Quaternion.identity);
                        yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    }
                }
                else if(BossSpell.type == "RemiliaSpell1")
                {
                    yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "RemiliaSpell2")
                {
                    // Same as RemiliaSpell1 but with a 30-frame wait, so volleys come twice as
                    // often.
                    yield return new WaitForSeconds(0.5f * 60 * Time.deltaTime);
                    var EnemygenMin = BossSpell.GenMin;
                    var EnemygenMax = BossSpell.GenMax;
                    List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                    List<int> EnemyGenlist = new List<int>();
                    randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                    while (EnemyGenlist.Count < randenemygen)
                    {
                        var i = Area[Random.Range(0, Area.Count)];
                        EnemyGenlist.Add(i);
                        Area.Remove(i);
                    }
                    currentenemycount = 0;
                    while (currentenemycount < EnemyGenlist.Count)
                    {
                        EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 3.8f, 0);
                        Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                        currentenemycount += 1;
                    }
                }
                else if (BossSpell.type == "RemiliaSpell3")
                {
                    // Like MeirinSpell3, with a shorter wait and growth steps of a single frame's
                    // deltaTime.
                    yield return new WaitForSeconds(30f/60f * 60 * Time.deltaTime);
                    Boss.transform.position = new Vector3((Random.Range(0f, 33f) - 16f) / 10f, Boss.transform.position.y, Boss.transform.position.z);
                    var temp = Instantiate(BossStatus.Spellcard, Boss.transform.position, Quaternion.identity);
                    while (temp.transform.localScale.x < 10)
                    {
                        yield return new WaitForSeconds(1 * Time.deltaTime);
                        temp.transform.localScale = new Vector3(temp.transform.localScale.x + 1, temp.transform.localScale.y + 1, temp.transform.localScale.z);
                    }
                }
                else if (BossSpell.type == "RemiliaSpell4")
                {
                    yield return new WaitForSeconds(2 * 60 * Time.deltaTime);
                    // x = -1.25 + 0.9 * step gives -1.25, -0.35, 0.55, 1.45 and 2.35 for steps 0
                    // to 4, one spawn every 120 frames.
                    EnemyPosition.Set(-1.25f + 0.9f * BossSpellTemp, 3.8f, 0);
                    Instantiate(BossStatus.Spellcard, EnemyPosition, Quaternion.identity);
                    BossSpellTemp += 1;
                    if (BossSpellTemp > 4)
                    {
                        BossSpellTemp = 0;
                    }
                 }
                else if (BossSpell.type == "RemiliaSpell5")
                {
                    // Spawns 0.9 below the boss. After 300 frames the boss jumps to a random x and
                    // drags this object along, and the next pass spawns another.
                    var tempenemy = Instantiate(BossStatus.Spellcard, new Vector3(Boss.transform.position.x, Boss.transform.position.y - 0.9f, Boss.transform.position.z), Quaternion.identity);
                    yield return new WaitForSeconds(5 * 60 * Time.deltaTime);
                    Boss.transform.position = new Vector3((Random.Range(0f, 33f) - 16f) / 10f, Boss.transform.position.y, Boss.transform.position.z);
                    tempenemy.transform.position = new Vector3(Boss.transform.position.x, Boss.transform.position.y - 0.9f, Boss.transform.position.z);
                }
            }
        }
        else
        {
            // Picks the stage's prefab subset. Stages outside 0 to 5 keep the previous Enemylist.
            if (GameManager.instance.stage == 0)
                Enemylist = new[] { Enemy[0] };
            else if (GameManager.instance.stage == 1)
                Enemylist = new[] { Enemy[0], Enemy[2] };
            else if (GameManager.instance.stage == 2)
                Enemylist = new[] { Enemy[2], Enemy[3], Enemy[4] };
            else if (GameManager.instance.stage == 3)
                Enemylist = new[] { Enemy[5], Enemy[6] };
            else if (GameManager.instance.stage == 4)
                Enemylist = new[] { Enemy[6], Enemy[7] };
            else if (GameManager.instance.stage == 5)
                Enemylist = new[] { Enemy[7], Enemy[8]};
            // Runs waves until the boss battle starts or timecount reaches fieldtimecount, and
            // then the coroutine ends.
            while (!gamemanager.bossbattle && timecount < fieldtimecount)
            {
                yield return new WaitForSeconds(1 * 60 * Time.deltaTime);
                Enemygenrate = timecount / 10;
                // Wave size ranges from 1 to stage + 1, capped at 8 lanes. Stage 2 draws a float
                // in [1, 3], so a draw of 2.3 fills 3 lanes, while stage 0 always gives 1.
                var EnemygenMin = 1f;
                float EnemygenMax = GameManager.instance.stage + 1;
                if (EnemygenMin >= 8)
                    EnemygenMin = 8;
                if (EnemygenMax >= 8)
                    EnemygenMax = 8;
                List<int> Area = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                List<int> EnemyGenlist = new List<int>();
                randenemygen = Random.Range(EnemygenMin, EnemygenMax);
                while(EnemyGenlist.Count < randenemygen)
                {
                    var i = Area[Random.Range(0, Area.Count)];
                    EnemyGenlist.Add(i);
                    Area.Remove(i);
                }
                currentenemycount = 0;
                while (currentenemycount < EnemyGenlist.Count)
                {
                    // Field enemies appear at y 4.8, above the 3.8 used by boss patterns, and each
                    // one is a random prefab from Enemylist.
                    EnemyPosition.Set(-1.7f + 0.45f * EnemyGenlist[currentenemycount], 4.8f, 0);
                    Instantiate(Enemylist[Random.Range(0, Enemylist.Length)], EnemyPosition, Quaternion.identity);
                    currentenemycount += 1;
                }
            }
        }
    }
}
