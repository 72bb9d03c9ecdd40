/*
 * Tracks the player's level and experience, persisted in PlayerPrefs, and converts them to credits
 * when the player dies. Start restores the saved values. Update refreshes the exp slider, re-finds
 * the player's Move and runs the one-shot game-over payout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Items : MonoBehaviour
{
    public int lv;
    public int exp;
    public int lvUpNeedExp;
    public int PlayerCredits;
    Text lvText;
    public Text credittxt;
    Slider expbar;
    Move player;
    private bool canAddCredits = true;

    void Start()
    {
        lvUpNeedExp = 20 + PlayerPrefs.GetInt("PlayerLevel") * 5;
        lvText = GameObject.Find("lvtext").GetComponent<Text>();
        expbar = GameObject.Find("exp").GetComponent<Slider>();
        lv = PlayerPrefs.GetInt("PlayerLevel");
        exp = PlayerPrefs.GetInt("PlayerExp");
        // The 0.0001 forces float division and keeps the divisor nonzero.
        expbar.value = (exp) / (lvUpNeedExp + 0.0001f);
        lvText.text = "LV." + PlayerPrefs.GetInt("PlayerLevel");
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Move>();
        expbar.value = (exp) / (lvUpNeedExp + 0.0001f);
        GameOverAddCredit();
    }
    public void LevelUp(int addexp)
    {
        exp += addexp;
        lvUpNeedExp = 20 + lv * 5;
        // Loops to allow several level-ups from one award. For example, lv 0 with exp 10 plus 30
        // gives 40 ≥ 20, so lv becomes 1 with 20 left, which is below the new 25.
        while (exp >= lvUpNeedExp)
        {
             lv += 1;
             lvText.text = "LV." + lv;
             exp -= lvUpNeedExp;
             lvUpNeedExp = 20 + lv * 5;
        }
        PlayerPrefs.SetInt("PlayerLevel", lv);
        PlayerPrefs.SetInt("PlayerExp", exp);
    }
    public void GameOverAddCredit()
    {
        if (player.isDie == true)
        {
            if (canAddCredits)
            {
                int an = PlayerPrefs.GetInt("GameCredits");
                // Example: lv 4 gives 4 × (0.8 + 1.0) = 7.2, truncated to 7; the text shows only
                // this run's credits, before the saved total is added.
                PlayerCredits += (int)(lv * (0.8f + lv / 4.0f));
                credittxt.text = PlayerCredits + "";
                PlayerCredits = PlayerCredits + an;
                PlayerPrefs.SetInt("GameCredits", PlayerCredits);
                PlayerPrefs.SetInt("PlayerLevel", 0);
                PlayerPrefs.SetInt("PlayerExp", 0);
                credittxt.GetComponent<RectTransform>().localScale = Vector3.one;
            }
            canAddCredits = false;
            
        }
    }
    public void BackToMenu()
    {
        if (player.isFirstDie == true)
        {
            player.isDie = true;
        }
        SceneManager.LoadScene("Menu");
    }
    public void ReStart()
    {
        if (player.isFirstDie == true)
        {
            player.isDie = true;
        }
        SceneManager.LoadScene("GameScene");
    }
}
