/*
 * Runs the title screen's background battle. It spawns units, explosions and bullet effects on
 * timers at fixed spawn points until each hits its cap. It plays looping music whose volume
 * follows soundOn. Once MainClientManager_GI sets missionStarted, spawning stops and the loading
 * image shows. The spawned objects then destroy themselves by watching the same flag.
 */
using UnityEngine;

public class MainEffectManager_GI : MonoBehaviour {

    public Transform point_UnitGen;

    public Transform point_BombGen;

    public Transform point_BulletGen;

    public GameObject unit;
    public GameObject mainEffectExplosion;
    public GameObject mainBulletEffect;

    public AudioClip clip_BGM;
    AudioSource source_BGM;

    MainClientManager_GI mainClient;

    public GameObject loadingImage;

    void Awake()
    {
        mainClient = GameObject.Find("MainClientManager_GI").GetComponent<MainClientManager_GI>();

        loadingImage.SetActive(false);

        // Resets the time scale to 1, because the timers below use Time.deltaTime.
        Time.timeScale = 1.0f;

        source_BGM = gameObject.GetComponent<AudioSource>();
        source_BGM.clip = clip_BGM;
        source_BGM.loop = true;
        source_BGM.volume = 1.0f;
        source_BGM.Play();
    }
    float timeUnit;
    float waitUnit = 2.5f;
    float timeBomb;
    float waitBomb = 3.5f;
    float timeBullet;
    float waitBullet = 0.15f;

    int count_Unit = 0;
    int count_Bomb = 0;
    int count_Bullet = 0;

    /// <summary>
    /// Each timer adds the frame time and resets to 0 when it passes its wait, so any extra time
    /// past the wait is dropped.
    /// </summary>
    void MainEffect()
    {
        // A unit spawns every 2.5 s, 20 at most.
        if (count_Unit < 20) {
            timeUnit += Time.deltaTime;
            if (timeUnit > waitUnit) {
                timeUnit = 0.0f;
                Instantiate(unit, point_UnitGen.position, point_UnitGen.rotation);
                count_Unit += 1;
            }
        }

        // The first explosion comes after 3.5 s. Each later wait is a random 1–3 s, and the cap is
        // 121.
        if (count_Bomb < 121) {
            timeBomb += Time.deltaTime;
            if (timeBomb > waitBomb) {
                timeBomb = 0.0f;
                Instantiate(mainEffectExplosion, point_BombGen.position, point_BombGen.rotation);
                count_Bomb += 1;
                waitBomb = Random.Range(1.0f, 3.0f);
            }
        }

        // A bullet spawns about every 0.15 s. At that rate, 350 bullets take about 52 s.
        if (count_Bullet < 350) {
            timeBullet += Time.deltaTime;
            if (timeBullet > waitBullet) {
                timeBullet = 0.0f;
                Instantiate(mainBulletEffect, point_BulletGen.position, point_BulletGen.rotation);
                count_Bullet += 1;
            }
        }
    }
    void Update()
    {
        if (mainClient.missionStarted == false) {
            MainEffect();
        } else {
            // Spawning stops here. Already spawned objects remove themselves 0.1 s after this flag
            // is seen.
            loadingImage.SetActive(true);
        }

        if (mainClient.soundOn == true) {
            source_BGM.volume = 1.0f;
        } else {
            source_BGM.volume = 0.0f;
        }

        // Pressing T spawns one extra unit and one explosion, outside the timers and caps.
        if (Input.GetKeyDown(KeyCode.T)) {
            Instantiate(unit, point_UnitGen.position, point_UnitGen.rotation);
            Instantiate(mainEffectExplosion, point_BombGen.position, point_BombGen.rotation);
        }
    }

}
