/*
 * Level-mode goal tracker. AnimalDieLogic bumps the kill counters, and Update picks the branch
 * matching the LevelName saved in PlayerPrefs. That branch shows the goal text and, once its
 * counter reaches 1, shows the success panel and pays 20 gold. Start caches the UI by GameObject
 * name, along with the player's Move, so those objects must exist when it runs. Each branch calls
 * Fail after its success check, and canDo links the two so only one outcome is ever shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelModeTarget : MonoBehaviour
{
    /// <summary>
    /// Public counters written from outside; only the one matching the current level is read.
    /// </summary>
    public int killBearAmount;
    public int killPigAmount;
    public int killDearAmount;
    public int killBullAmount;
    public int killGoatAmount;
    public int killWolfAmount;
    Text taskNotice, taskStateTextOk, taskStateTextFail, taskOverGetText;
    Image MissionState;
    Button restartLvModeBt, backLvModeMenu;
    Move player;
    /// <summary>
    /// One-shot guard: cleared on success, so the gold is paid once and Fail stays silent
    /// afterward.
    /// </summary>
    bool canDo = true;
    string nowLevelName = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        taskNotice = GameObject.Find("taskNotice").GetComponent<Text>();
        taskStateTextOk = GameObject.Find("taskStateTextOk").GetComponent<Text>();
        taskStateTextFail = GameObject.Find("taskStateTextFail").GetComponent<Text>();
        taskNotice = GameObject.Find("taskNotice").GetComponent<Text>();
        taskOverGetText = GameObject.Find("taskOverGetText").GetComponent<Text>();
        MissionState = GameObject.Find("MissionState").GetComponent<Image>();
        restartLvModeBt = GameObject.Find("restartLvModeBt").GetComponent<Button>();
        backLvModeMenu = GameObject.Find("backLvModeMenu").GetComponent<Button>();
        nowLevelName = PlayerPrefs.GetString("LevelName");
        // If no object tagged Player with a Move exists here, Start throws and nothing below gets
        // cached.
        player = GameObject.FindWithTag("Player").GetComponent<Move>();    
    }

    /// <summary>
    /// Runs every frame in every level. It shows the fail panel by scale and mutes all audio
    /// through AudioListener.volume; canDo is still true while this level's goal is unmet.
    /// </summary>
    void Fail()
    {
        if (player.isFirstDie == true && canDo)
        {
            taskOverGetText.transform.localScale = Vector3.zero;
            taskStateTextFail.transform.localScale = Vector3.one;
            MissionState.transform.localScale = Vector3.one;
            AudioListener.volume = 0;
        }
    }
    void AddGold(int var)
    {
        // Read-modify-write of the GameCredits key that Items also uses; a stored 35 plus 20
        // becomes 55.
        int curUserGold = PlayerPrefs.GetInt("GameCredits");
        curUserGold = curUserGold + var;
        PlayerPrefs.SetInt("GameCredits", curUserGold);
    }
    // Update is called once per frame
    void Update()
    {
        // The six branches are separate ifs on one saved name, so at most one matches; an unlisted
        // name leaves the goal text and panels untouched.
        if (nowLevelName == "kpig")
        {
           taskNotice.text = "目标：找到并击杀一只猪！";
            if (killPigAmount >= 1)
            {
                // Written every frame once the goal is met, outside the canDo guard; keys Level0
                // to Level4 follow the branch order.
                PlayerPrefs.SetInt("Level0", 1);
                // Because this clears canDo before Fail runs in the same frame, a kill and a death
                // in one frame show only success.
                if (canDo)
                {
                    taskStateTextOk.transform.localScale = Vector3.one;
                    MissionState.transform.localScale = Vector3.one;
                    AddGold(20);
                    canDo = false;
                }
            }
            Fail();
        }
        if (nowLevelName == "kbear")
        {
                taskNotice.text = "目标：找到并击杀一只熊！";
            if (killBearAmount >= 1)
            {
                PlayerPrefs.SetInt("Level1", 1);
                // Logs to the console every frame while the goal is met.
                print("通过第二关");
                if (canDo)
                {
                    taskStateTextOk.transform.localScale = Vector3.one;
                    MissionState.transform.localScale = Vector3.one;
                    AddGold(20);
                    canDo = false;
                }
            }
            Fail();
        }
        if (nowLevelName == "kdear")
        {
            taskNotice.text = "目标：找到并击杀一只鹿！";
            if (killDearAmount >= 1)
            {
                PlayerPrefs.SetInt("Level2", 1);
                if (canDo)
                {
                    taskStateTextOk.transform.localScale = Vector3.one;
                    MissionState.transform.localScale = Vector3.one;                  
                    AddGold(20);
                    canDo = false;
                }
            }
            Fail();
        }
        if (nowLevelName == "kbull")
        {
            taskNotice.text = "目标：找到并击杀一头牛！";
            if (killBullAmount >= 1)
            {
                PlayerPrefs.SetInt("Level3", 1);
                if (canDo)
                {
                    taskStateTextOk.transform.localScale = Vector3.one;
                    MissionState.transform.localScale = Vector3.one;                  
                    AddGold(20);
                    canDo = false;
                }
            }
            Fail();
        }
        if (nowLevelName == "kgoat")
        {
            taskNotice.text = "目标：找到并击杀一头山羊！";
            if (killGoatAmount >= 1)
            {
                PlayerPrefs.SetInt("Level4", 1);
                if (canDo)
                {
                    taskStateTextOk.transform.localScale = Vector3.one;
                    MissionState.transform.localScale = Vector3.one;
                    AddGold(20);
                    canDo = false;
                }
            }
            Fail();
        }
        if (nowLevelName == "kwolf")
        {
            taskNotice.text = "目标：找到并击杀一只狼！";
            // Same flow as the branches above, but this one writes no LevelN key.
            if (killWolfAmount >= 1)
            {
                if (canDo)
                {                            
                taskStateTextOk.transform.localScale = Vector3.one;
                MissionState.transform.localScale = Vector3.one;                  
                AddGold(20);
                canDo = false;
                }
            }
            Fail();
        }
    }
}
