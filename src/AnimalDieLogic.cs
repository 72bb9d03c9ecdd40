/*
 * Reports one kill per animal object to the level-mode tally. Start caches whichever animal
 * scripts sit on this object, plus the scene's LevelModeTarget, and Update polls their isDie
 * flags. The first dead one found in the order below bumps its matching LevelModeTarget counter
 * and clears canDo, so each object is counted at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalDieLogic : MonoBehaviour
{
    AnimalHP bear;
    Pig pig;
    Dear dear;
    Goat goat;
    Bull bull;
    Wolf wolf;
    /// <summary>
    /// One-shot guard shared by all six checks: once any counter is bumped, nothing on this object
    /// counts again.
    /// </summary>
    bool canDo = true;
    LevelModeTarget lmt;

    // Start is called before the first frame update
    void Start()
    {
        bear = GetComponent<AnimalHP>();
        pig = GetComponent<Pig>();
        dear = GetComponent<Dear>();
        goat = GetComponent<Goat>();
        bull = GetComponent<Bull>();
        wolf = GetComponent<Wolf>();
        lmt = FindObjectOfType<LevelModeTarget>();
    }

    // Update is called once per frame
    void Update()
    {
        // Returns early only when there is no LevelModeTarget and the scene is not LevelMode; with
        // a target present, the tally runs in any scene.
        if (lmt == null)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "LevelMode")
            {
                return;
            }
        }
        //任务系统统计数据
        if (bear != null)
        {
            if (bear.isDie == true && canDo)
            {
                lmt.killBearAmount += 1;
                canDo = false;
            }
        }
        if (pig != null)
        {
            if (pig.isDie == true && canDo)
            {
                lmt.killPigAmount += 1;
                canDo = false;
            }
        }
        if (dear != null)
        {
            if (dear.isDie == true && canDo)
            {
                lmt.killDearAmount += 1;
                canDo = false;
            }
        }
        if (goat != null)
        {
            if (goat.isDie == true && canDo)
            {
                lmt.killGoatAmount += 1;
                canDo = false;
            }
        }
        if (wolf != null)
        {
            if (wolf.isDie == true && canDo)
            {
                lmt.killWolfAmount += 1;
                canDo = false;
            }
        }
        if (bull != null)
        {
            if (bull.isDie == true && canDo)
            {
                lmt.killBullAmount += 1;
                canDo = false;
            }
        }
    }
}
