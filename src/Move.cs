/*
 * Drives the player animal: each frame it reads ETCInput axes and buttons, sets Animator bools,
 * plays walk and attack sounds, and moves the body forward while running. Hunger, thirst, stamina
 * and health are kept only as the fillAmount of UI Images found by the tags "hug", "thr", "ep" and
 * "hp", and other scripts such as Pig change them too. Start must run first, because it caches the
 * Animator, the AudioSource, the health bar and the drink icon that Update and the trigger
 * handlers use. When a bar empties, isFirstDie and canOutPut show the death panel once, and UseFHB
 * clears both to revive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Move : MonoBehaviour
{
    //位置初始化
    public GameObject[] StartPos;

    // 攻击间隔
    public float atkInterval = 1.0F;
    /// <summary>
    /// Seconds since the last attack or the last attack window opened. FixedUpdate adds to it and
    /// resets it to zero after atkInterval; an attack resets it too.
    /// </summary>
    private float atkS;
    /// <summary>
    /// Cleared by an attack in Update and set again by FixedUpdate once atkS reaches atkInterval;
    /// it starts true, so the first attack needs no wait.
    /// </summary>
    private bool canAtk = true;

    //声音
    private AudioSource ad;
    /// <summary>
    /// Plays the attack clip; Update skips the clip while it is still playing, so quick presses do
    /// not stack the sound.
    /// </summary>
    public AudioSource ad1;
    public AudioSource ad3;
    public AudioSource adEvir;
    public AudioSource adAnimals;
    public AudioSource adWater1;
    public AudioSource adWater2;
    public AudioClip walk;
    //攻击音效
    public AudioClip atkclip;
    /// <summary>
    /// True only on frames where eat is held and the progress bar is full; Pig reads it to let a
    /// dead animal be eaten.
    /// </summary>
    public bool isEat;

    //动画
    private Animator anm;

    /// <summary>
    /// Found by tag in Start and then hidden; the triggers show it only while the player is inside
    /// wc1 or wc2.
    /// </summary>
    private GameObject drinkPic;

    public bool isDie;
    //潜行
    public bool isCreep;

    //饥饿度减少量
    private float curHug;
    public float HugReduceAmount;
    //体力减少量
    private float curEp;
    public float EpReduceAmount;
    //口渴度减少量
    private float curThirsty;
    public float thirstyReduceAmount;
    //生命回满速度
    public float hpAddAmount = 0.1f;
    //生命
    private float curHp;
    private float hp = 1.0f;
    /// <summary>
    /// Cached in Start from the "hp" tag; BeHited and the death check use this reference, while
    /// other code finds the same Image by tag again.
    /// </summary>
    private UnityEngine.UI.Image hpBar;
    //进会捕食进度条
    public UnityEngine.UI.Image eatProgressBar;

    public Sprite soundOn;
    public Sprite soundOff;

    private bool isSoundOn = true;
    public UnityEngine.UI.Image soundBTImage;

    public bool isRun;

    public float margin = 0.5F; //脚底和地面的最小距离

    private bool canPlay = true;

    public UnityEngine.UI.Image PauseBG;

    /// <summary>
    /// Set by Update whenever health, thirst or hunger is at zero; only UseFHB sets it back to
    /// false.
    /// </summary>
    public bool isFirstDie;

    /// <summary>
    /// Lets the death panel and ShowGiftAndAD run once per death; Update clears it after showing
    /// them.
    /// </summary>
    public bool canOutPut = true;

    public GameObject diePic;

    public GameObject lackHFB;

    //吃肉可恢复饥饿值
    public float foodAmount = 0.2f;
    //体力回满速度
    public float EpAddAmount = 0.1f;
    //口渴度增加速度
    public float thirstyAddAmount = 1f;

    /// <summary>
    /// Stays null when the scene has no object named MissionState, and then the death panel falls
    /// back to diePic.
    /// </summary>
    private UnityEngine.UI.Image MissionState;
    // Use this for initialization
    void Start()
    {
        //初始化声音大小
        AudioListener.volume = 1f;
        // Hidden by zero scale rather than SetActive; Pause and Resume switch the scale.
        PauseBG.transform.localScale = Vector3.zero;
        // Random.Range with ints excludes the max, so the index is 0, 1 or 2 and StartPos needs at
        // least three entries.
        int RanNum = Random.Range(0, 3);
        this.transform.position = StartPos[RanNum].transform.position;//动物初始化位置
        eatProgressBar.fillAmount = 0;

        //根据等级计算
        HugReduceAmount = 0.5f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerHugLv"));
        // Each rate divides by 50 plus the saved levels; with every level at 0, hunger and thirst
        // fall by 0.5/50 = 0.01 per second (100 s to empty), and running drains stamina by 10/50 =
        // 0.2 per second (5 s).
        EpReduceAmount = 10f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerEpLv"));
        thirstyReduceAmount = 0.5f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerThirstyLv"));
        ad = GetComponent<AudioSource>();
        anm = GetComponent<Animator>();
        // FindGameObjectWithTag only returns active objects, so the icon has to be found before it
        // is hidden on the next line.
        drinkPic = GameObject.FindGameObjectWithTag("drinkbar");
        drinkPic.SetActive(false);
        hpBar = GameObject.FindGameObjectWithTag("hp").GetComponent<UnityEngine.UI.Image>();
        //获取任务背景图并设置为0；
        if (GameObject.Find("MissionState")!=null)
        {
            MissionState = GameObject.Find("MissionState").GetComponent<UnityEngine.UI.Image>();
            MissionState.transform.localScale = Vector3.zero;
        }

        ShowGiftAndAD();

        diePic.SetActive(false);
    }

    private void ShowGiftAndAD()
    {
        CN_Manager.ShowNotice(-1);
        MiliPay.Instance.u3dToJava_msg("100", null, null);
    }

    //暂停运行
    public void Pause()
    {
        AndroidTool.single.Ad2Func();
        PauseBG.transform.localScale = Vector3.one;
        // With timeScale at 0, FixedUpdate stops and Time.deltaTime is zero, so the bars and the
        // attack timer freeze while Update still reads input.
        Time.timeScale = 0f;

        ShowGiftAndAD();
    }

    //继续运行
    public void Resume()
    {
        PauseBG.transform.localScale = Vector3.zero;
        Time.timeScale = 1f;
    }

    public void BackToMenu()
    {
        // Restored before loading, so the Menu scene does not start frozen when it is reached from
        // pause.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }


    private bool IsGrounded()
    {
        // Casts straight down from the pivot and is false when no collider lies within margin
        // units.
        return Physics.Raycast(transform.position, -Vector3.up, margin);
    }

    void FixedUpdate()
    {

        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this timer follows physics
        // ticks.
        atkS += Time.deltaTime;
        if (atkS >= atkInterval)
        {
            canAtk = true;
            atkS = 0.0F;
        }

    }
    
    public void UseFHB()
    {
        // Each revive spends one saved count; at zero or below nothing changes and the death flags
        // stay set.
        int FHBcount = PlayerPrefs.GetInt("FuHuoBi");
        if (FHBcount > 0)
        {
            FHBcount--;
            // All four bars are filled because Update sets isFirstDie again on any frame where
            // health, thirst or hunger is still at zero.
            GameObject.FindGameObjectWithTag("thr").GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
            GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
            GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
            GameObject.FindGameObjectWithTag("hp").GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
            PlayerPrefs.SetInt("FuHuoBi", FHBcount);
            diePic.SetActive(false);
            isFirstDie = false;
            canOutPut = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //根据等级计算
        HugReduceAmount = 0.5f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerHugLv"));
        EpReduceAmount = 10f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerEpLv"));
        thirstyReduceAmount = 0.5f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerThirstyLv"));
        // Hunger and thirst drain every frame, whether or not the player moves.
        HugHit();
        ThirstyReduce();

        // Empty stamina does not kill; only health, thirst or hunger at zero does.
        if (hpBar.fillAmount <= 0 ||
        GameObject.FindGameObjectWithTag("thr").GetComponent<UnityEngine.UI.Image>().fillAmount <= 0||
        GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount <= 0)
        {
            isFirstDie = true;
        }

        if (isFirstDie && canOutPut)
        {
            //打开死亡面板
            if (MissionState != null)
            {
                MissionState.transform.localScale = Vector3.one;
            }
            else
            {
                diePic.SetActive(true);
            }
            //随便弹出一个广告

            ShowGiftAndAD();

            canOutPut = false;
        }
        if (IsGrounded())
        {

            if (ETCInput.GetAxis("Vertical") != 0)
            {
                anm.SetBool("Idle", true);
            }
        }


        if (ETCInput.GetAxis("Vertical") != 0 || ETCInput.GetAxis("Horizontal") != 0)
        {
            // The walk clip starts only when the source is idle, so it replays while the stick is
            // held, and the idle branch below stops it.
            if (ETCInput.GetButton("runButton") == false && ad.isPlaying == false)
            {
                ad.PlayOneShot(walk);   //播放行走声
                ad.pitch = 0.6f;
            }
        }

        //行走音效控制
        if (ETCInput.GetButton("runButton") && GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount >= 0.01f)
        {
            // The faster pitch and isRun need at least 0.01 stamina, but the forward push further
            // down checks stamina separately.
            ad.pitch = 1.6F;
            isRun = true;
        }
        else
        {
            ad.pitch = 0.6F;
            isRun = false;
        }
        //返回走路 、站立
        if (ETCInput.GetAxis("Vertical") == 0 && ETCInput.GetAxis("Horizontal") == 0)
        {
            anm.SetBool("walk", false);
            ad.Stop();

        }
        else
        {
            anm.SetBool("walk", true);//动画播放
        }

        //返回跳跃动画
        if (ETCInput.GetButtonDown("jumpButton"))
        {
            // GetButtonDown is true only on the press frame, so jump is set for one frame and
            // cleared on the next.
            Jump();

        }
        else
        {
            anm.SetBool("jump", false);

        }

        //返回潜行
        if (ETCInput.GetButton("creepButton"))
        {
            Creep();
            isCreep = true;

        }
        else
        {
            isCreep = false;
            anm.SetBool("creep", false);

        }



        //返回攻击
        if (ETCInput.GetButtonDown("atkButton") && GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount >= 0.1 && canAtk)
        {
            Atk();
            // Spends 0.1 stamina and restarts the cooldown, so the next attack waits a full
            // atkInterval.
            GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount -= 0.1f;
            canAtk = false;
            atkS = 0.0F;
            if (!ad1.isPlaying)
            {
                ad1.PlayOneShot(atkclip);
            }
        }
        else
        {
            // Clearing atk on the next frame closes the hit window that OnTriggerStay reads.
            anm.SetBool("atk", false);

        }



        //返回进食
        if (ETCInput.GetButton("eatButton"))
        {
            Eat();
            // Fills at 1.1 per second, so about 0.91 s of holding (1 / 1.1) reaches full; UI Image
            // clamps fillAmount to 0..1.
            eatProgressBar.fillAmount += 1.1f * Time.deltaTime;
            if (eatProgressBar.fillAmount >= 1)
            {
                // Adding 1 to a clamped fillAmount restores full health on every frame the bar
                // stays full.
                GameObject.FindGameObjectWithTag("hp").GetComponent<UnityEngine.UI.Image>().fillAmount += 1;
                isEat = true;
            }


        }
        else
        {
            anm.SetBool("eat", false);
            isEat = false;
        }

        if (ETCInput.GetButtonUp("eatButton"))
        {
            // Releasing eat starts the progress over from zero.
            eatProgressBar.fillAmount = 0f;
        }
        //奔跑时 向前移动
        if (ETCInput.GetButton("runButton") && ETCInput.GetAxis("Vertical") > 0)
        {

            anm.SetBool("run", true);
            // Moves 7 units per second along local forward through the transform, not through
            // physics.
            this.transform.Translate(Vector3.forward * 7f * Time.deltaTime);
            RunReduce();
        }
        else if (ETCInput.GetButton("runButton") && ETCInput.GetAxis("Vertical") < 0)
        {
            anm.SetBool("run", false);
            // Any frame without a forward run, including holding run while backing up, restores
            // 0.1 stamina per second, which takes 10 s from empty to full.
            GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount += EpAddAmount * Time.deltaTime;
        }
        else
        {
            anm.SetBool("run", false);
            GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount += EpAddAmount * Time.deltaTime;
        }

        //没体力不能奔跑
        if (ETCInput.GetButton("runButton") && ETCInput.GetAxis("Vertical") > 0 && GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount <= 0f)
        {
            // This runs after the forward push, so with empty stamina the net motion is 7 - 5 = 2
            // units per second forward.
            this.transform.Translate(Vector3.back * 5f * Time.deltaTime);
            anm.SetBool("run", false);
        }
    }


    public void Jump()
    {
        anm.SetBool("jump", true);

    }
    public void Atk()
    {
        anm.SetBool("atk", true);
    }
    public void Eat()
    {
        anm.SetBool("eat", true);
    }
    public void Creep()
    {
        anm.SetBool("creep", true);

    }
    //饥饿
    public void HugHit()
    {
        // Scaled by deltaTime, so HugReduceAmount is a loss per second and does not depend on
        // frame rate.
        GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount -= HugReduceAmount * Time.deltaTime;
        curHug = GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount;
    }

    public void EatFood()
    {
        // With foodAmount at 0.2, each call refills a fifth of the bar, capped at full.
        GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount += foodAmount;
        curHug = GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount;
    }

    //体力
    public void RunReduce()
    {
        GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount -= EpReduceAmount * Time.deltaTime;
        curEp = GameObject.FindGameObjectWithTag("ep").GetComponent<UnityEngine.UI.Image>().fillAmount;
    }

    //口渴
    public void ThirstyReduce()
    {
        GameObject.FindGameObjectWithTag("thr").GetComponent<UnityEngine.UI.Image>().fillAmount -= thirstyReduceAmount * Time.deltaTime;
    }

    //生命恢复
    public void HPAdd()
    {
        GameObject.FindGameObjectWithTag("hp").GetComponent<UnityEngine.UI.Image>().fillAmount += hpAddAmount * Time.deltaTime;
    }

    private void OnTriggerStay(Collider other)
    {
        // Water is matched by object name, not by tag.
        if (other.transform.name == "wc2" || other.transform.name == "wc1")
        {
            drinkPic.SetActive(true);
        }
        // The attack flag holds from the attack's Update to the next one, so each attack hits the
        // touched animal once.
        if (anm.GetBool("atk"))
        {
            // With default options, Unity logs an error if no component on the other object has
            // Hurted; Pig defines it.
            other.SendMessage("Hurted", 50f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "wc2" || other.transform.name == "wc1")
        {
            drinkPic.SetActive(false);
        }
    }



    public void BeHited(float hitAmount)
    {
        // Damage shrinks as levels rise: at PlayerLevel 10 and PlayerHpLv 0 the factor is 50/60 ≈
        // 0.83, so a hit of 0.06 removes 0.05 of the bar.
        hpBar.fillAmount -= hitAmount * (50f / (50 + PlayerPrefs.GetInt("PlayerLevel") + PlayerPrefs.GetInt("PlayerHpLv")));
    }

    //狼嚎
    public void Howl()
    {
        anm.SetTrigger("howl");
        // The howl trigger fires on every call, but the sound is not restarted while it is still
        // playing.
        if (!ad3.isPlaying)
        {
            ad3.Play();
        }
    }
    public void SoundControll()
    {
        AndroidTool.single.Ad2Func();
        if (isSoundOn == true)
        {
            soundBTImage.sprite = soundOff;
            isSoundOn = false;
            // AudioListener.volume mutes all audio at once; Start sets it back to 1 whenever this
            // component starts.
            AudioListener.volume = 0;
        }
        else
        {
            soundBTImage.sprite = soundOn;
            isSoundOn = true;
            AudioListener.volume = 1;
        }
    }

}
