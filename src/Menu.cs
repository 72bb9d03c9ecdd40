/*
 * Drives the main menu: mode and level selection, the credit shop, paid purchases and four
 * upgradeable player stats. Awake finds and wires the buttons and decides whether the shop buttons
 * show. Start loads the stat levels from PlayerPrefs, hides the shop and level-up panels, and
 * hides the locks of unlocked levels. The "GameCredits" PlayerPrefs key is the shared balance:
 * purchase callbacks and ad rewards add to it, upgrades subtract from it, and Update redraws it
 * every frame. Panels are mostly hidden by scaling to zero, so their objects stay active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour {
    private GameObject shop;
    private GameObject LvUp;
    //体、体力
    int hpPropertyLv;
    //水、喝んでいる
    int thirstyPropertyLv;
    //食、空腹
    int hugPropertyLv;
    //ep、食料アイテム
    int epPropertyLv;
    //プロパティは、Lv.テキスト
    private Text hpLvtext;
    private Text thirstyLvtext;
    private Text hugLvtext;
    private Text epLvtext;

    //レベルはアップ画面のポイント数は
    public Text lviupMoney;
    //はHPのレベル毎掛かるゴールド表記
    public Text hpt;
    //、水に渇く
    public Text tht;
    //、フード値
    public Text hugt;
    //promy、タンパク質の価値
    public Text ept;
    //オープンのフリーマーケットのボタン
    public Button OpenMoneyShop;
    //閉じるマーケットボタン
    public Button CloseMoneyShop;
    //Lvupいくつかの金のと→ボタンチャージ
    public Button LvupGotoShop;
    //お金のところの残高表記はMAXのお金
    public Text moneyShopGolds;
    //MAXお金とスキンを示す
    public Text skinShopGolds;
    //金の市場ユニット
    public GameObject moneyShopUI;
    //モンスター皮肤背景
    public Image skinViewBg;
    //モンスターの出生地
    public GameObject startPos;
    //通知領域不足
    public GameObject lackNotice;
    //不足の通知位置、
    public GameObject lackNoticePos;
    //、ゴールドを取引成功率を購入単位
    public GameObject buyOk;

    //自由開始ボタンbt
    private Button startFreeKillBt;
    //レベルに始める
    private Button StartLevelBt;
    //レベルを閉じる
    private Button CloseLvBgBt;
    //とレベル画像選択モードを選んでください
    private Button closeModeSelectBt;
    private Image levelsSelectIma;
    private Image scrollRect;
    private Image selectLvBg;
    //扱うレベルと関連ボタンボタンはscrollrectスクロールバーリスト
    private Button l1Bt;
    private Button l2Bt;
    private Button l3Bt;
    private Button l4Bt;
    private Button l5Bt;
    private Button l6Bt;

    /// <summary>
    /// Index i is hidden when PlayerPrefs "Level" + i equals 1.
    /// </summary>
    public GameObject[] Locks;

    /// <summary>
    /// Level index saved by UnLock so that LockLevBack, which runs later as an ad callback, knows
    /// which level to unlock.
    /// </summary>
    private int num;
    //バインド

    void GetNeedImas () {
        startFreeKillBt = GameObject.Find ("freeModeBt").GetComponent<Button> ();
        StartLevelBt = GameObject.Find ("lvModeBt").GetComponent<Button> ();
        CloseLvBgBt = GameObject.Find ("CloseLvBgBt").GetComponent<Button> ();

        closeModeSelectBt = GameObject.Find ("closeModeSelectBt").GetComponent<Button> ();

        scrollRect = GameObject.Find ("Groups").GetComponent<Image> ();
        levelsSelectIma = GameObject.Find ("LevelsBg").GetComponent<Image> ();
        selectLvBg = GameObject.Find ("selectLvBg").GetComponent<Image> ();

        startFreeKillBt.onClick.AddListener (StartGameFreeKill);
        StartLevelBt.onClick.AddListener (StartGameLevelMode);
        CloseLvBgBt.onClick.AddListener (() => { levelsSelectIma.gameObject.SetActive (false); });
        closeModeSelectBt.onClick.AddListener (() => { selectLvBg.transform.localScale = Vector3.zero; });

        levelsSelectIma.gameObject.SetActive (false);
        selectLvBg.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Each of the six buttons stores its own name under "LevelName" and then loads "LoadLvMode",
    /// so the choice reaches the next scene only through PlayerPrefs.
    /// </summary>
    void GetLvBts () {
        l1Bt = GameObject.Find ("lv1").GetComponent<Button> ();
        l2Bt = GameObject.Find ("lv2").GetComponent<Button> ();
        l3Bt = GameObject.Find ("lv3").GetComponent<Button> ();
        l4Bt = GameObject.Find ("lv4").GetComponent<Button> ();
        l5Bt = GameObject.Find ("lv5").GetComponent<Button> ();
        l6Bt = GameObject.Find ("lv6").GetComponent<Button> ();

        l1Bt.onClick.AddListener (() => {
            PlayerPrefs.SetString ("LevelName", "kpig");
            SceneManager.LoadScene ("LoadLvMode");
        });

        l2Bt.onClick.AddListener (() => {
            PlayerPrefs.SetString ("LevelName", "kbear");
            SceneManager.LoadScene ("LoadLvMode");
        });

        l3Bt.onClick.AddListener (() => {
            PlayerPrefs.SetString ("LevelName", "kdear");
            SceneManager.LoadScene ("LoadLvMode");
        });

        l4Bt.onClick.AddListener (() => {
            PlayerPrefs.SetString ("LevelName", "kbull");
            SceneManager.LoadScene ("LoadLvMode");
        });

        l5Bt.onClick.AddListener (() => {
            PlayerPrefs.SetString ("LevelName", "kgoat");
            SceneManager.LoadScene ("LoadLvMode");
        });

        l6Bt.onClick.AddListener (() => {
            PlayerPrefs.SetString ("LevelName", "kwolf");
            SceneManager.LoadScene ("LoadLvMode");
        });
    }

    void Awake () {
        GetLvBts ();
        GetNeedImas ();

        // Any value other than "0" shows both the shop button and the level-up shortcut to the
        // shop. Otherwise both are scaled to zero.
        if (MiliPay.Instance.isShowShop != "0") {
            OpenMoneyShop.transform.localScale = Vector3.one;
            LvupGotoShop.transform.localScale = Vector3.one;
        } else {
            OpenMoneyShop.transform.localScale = Vector3.zero;
            LvupGotoShop.transform.localScale = Vector3.zero;
        }

        OpenMoneyShop.onClick.AddListener (() => {
            moneyShopUI.SetActive (true);
        });

        CloseMoneyShop.onClick.AddListener (() => {
            moneyShopUI.SetActive (false);
        });

        // shop and LvUp are assigned in Start, not in Awake. This works because a click can only
        // come after Start has run.
        LvupGotoShop.onClick.AddListener (() => {
            //体力財産昇格をお店を閉じて、お店の財産値を表示
            LvUp.GetComponent<RectTransform> ().localScale = Vector3.zero;
            shop.GetComponent<RectTransform> ().localScale = Vector3.one;
            moneyShopUI.SetActive (true);
        });
    }

    // Use this for initialization
    void Start () {
        // Overwrites whatever was assigned to this public field in the Inspector.
        lackNoticePos = GameObject.Find ("lackPos");
        // GetInt returns 0 for a missing key, so on a first run every stat is at level 0 and its
        // next upgrade costs 10.
        hpPropertyLv = PlayerPrefs.GetInt ("PlayerHpLv");
        thirstyPropertyLv = PlayerPrefs.GetInt ("PlayerThirstyLv");
        hugPropertyLv = PlayerPrefs.GetInt ("PlayerHugLv");
        epPropertyLv = PlayerPrefs.GetInt ("PlayerEpLv");
        shop = GameObject.Find ("shop");
        LvUp = GameObject.Find ("LvUpBG");
        LvUp.GetComponent<RectTransform> ().localScale = Vector3.zero;
        shop.GetComponent<RectTransform> ().localScale = Vector3.zero;
        hpLvtext = GameObject.Find ("lvhp").GetComponent<Text> ();
        thirstyLvtext = GameObject.Find ("lvthir").GetComponent<Text> ();
        hugLvtext = GameObject.Find ("lvhug").GetComponent<Text> ();
        epLvtext = GameObject.Find ("lvep").GetComponent<Text> ();

        RefeshText ();
        ShowGiftAndAD ();

        RefreshLevel ();
    }

    public void ShowGiftAndAD () {
        CN_Manager.ShowNotice (-1);
        MiliPay.Instance.u3dToJava_msg ("100", null, null);
    }

    // Update is called once per frame
    void Update () {
        // Re-reads PlayerPrefs on every frame, so credits added by payment or ad callbacks show
        // without an explicit refresh.
        RefeshText ();
        lviupMoney.text = MyCredits ().ToString ();
        moneyShopGolds.text = MyCredits ().ToString ();
        skinShopGolds.text = MyCredits ().ToString ();
        // Pulls the skin strip back when it is dragged out of range. Easing stops once x falls
        // below 10, so it settles just under 10, not at 0. At 60 fps, 2 * deltaTime moves it about
        // 3% of the remaining distance per frame.
        if (skinViewBg.rectTransform.localPosition.x >= 10) {
            skinViewBg.rectTransform.localPosition = Vector3.Lerp (skinViewBg.rectTransform.localPosition, Vector3.zero, 2 * Time.deltaTime);
        }
        if (skinViewBg.rectTransform.localPosition.x <= -2542f) {
            skinViewBg.rectTransform.localPosition = Vector3.Lerp (skinViewBg.rectTransform.localPosition, new Vector3 (-2542f, 0, 0), 2 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Returns 0 when no credits were ever saved.
    /// </summary>
    public int MyCredits () {
        return PlayerPrefs.GetInt ("GameCredits");
    }

    public void StartGame () {
        selectLvBg.transform.localScale = Vector3.one;
    }

    void StartGameLevelMode () {
        AndroidTool.single.Ad2Func ();
        levelsSelectIma.gameObject.SetActive (true);
    }

    void StartGameFreeKill () {
        AndroidTool.single.Ad2Func ();
        SceneManager.LoadScene ("Loading");
    }

    public void ExitGame () {
        MiliPay.Instance.u3dToJava_exit ();
    }

    public void OnShop () {
        shop.GetComponent<RectTransform> ().localScale = Vector3.one;
    }

    public void CloseShop () {
        shop.GetComponent<RectTransform> ().localScale = Vector3.zero;
    }

    /// <summary>
    /// When isHeiBao is not "0", this sends "2", the same code TwentyYuan always sends. The
    /// callback here still grants only 100 credits.
    /// </summary>
    public void SixYuan () {
        if (MiliPay.Instance.isHeiBao == "0") {
            MiliPay.Instance.u3dToJava_msg ("0", new Callback (SixPaySuccess), null);
        } else {
            MiliPay.Instance.u3dToJava_msg ("2", new Callback (SixPaySuccess), null);
        }
    }
    public void TenYuan () {
        if (MiliPay.Instance.isHeiBao == "0") {
            MiliPay.Instance.u3dToJava_msg ("1", new Callback (TenPaySuccess), null);
        } else {
            MiliPay.Instance.u3dToJava_msg ("2", new Callback (TenPaySuccess), null);
        }
    }
    public void TwentyYuan () {
        MiliPay.Instance.u3dToJava_msg ("2", new Callback (TwentyPaySuccess), null);
    }

    public void FuHuoBi () {
        if (MiliPay.Instance.isHeiBao == "0") {
            MiliPay.Instance.u3dToJava_msg ("94", new Callback (FuHuoBiSuccess), null);
        } else {
            MiliPay.Instance.u3dToJava_msg ("2", new Callback (FuHuoBiSuccess), null);
        }
    }

    public void PropertyRise () {
        LvUp.GetComponent<RectTransform> ().localScale = Vector3.one;
    }

    public void CloseLvUop () {
        LvUp.GetComponent<RectTransform> ().localScale = Vector3.zero;
    }

    /// <summary>
    /// The purchase callbacks add 100, 200 or 500 credits. FuHuoBiSuccess instead adds 2 to a
    /// separate "FuHuoBi" counter.
    /// </summary>
    void SixPaySuccess () {
        Instantiate (buyOk);
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        mycredits = mycredits + 100;
        PlayerPrefs.SetInt ("GameCredits", mycredits);
    }

    void TenPaySuccess () {
        Instantiate (buyOk);
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        mycredits = mycredits + 200;
        PlayerPrefs.SetInt ("GameCredits", mycredits);
    }

    void TwentyPaySuccess () {
        Instantiate (buyOk);
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        mycredits = mycredits + 500;
        PlayerPrefs.SetInt ("GameCredits", mycredits);
    }

    void FuHuoBiSuccess () {
        Instantiate (buyOk);
        int mycredits = PlayerPrefs.GetInt ("FuHuoBi");
        mycredits = mycredits + 2;
        PlayerPrefs.SetInt ("FuHuoBi", mycredits);
    }

    /// <summary>
    /// Cost is 10 + lv * (5 + lv / 3) with integer division: level 0 costs 10, level 2 costs 20,
    /// level 3 costs 28 and level 6 costs 52. On success the new level is saved at once. Otherwise
    /// a shortage notice is spawned, but only while lackNoticePos has no child, so repeated taps do
    /// not stack notices.
    /// </summary>
    public void UpHp () {
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        if (mycredits >= 10 + hpPropertyLv * (5 + hpPropertyLv / 3)) {
            mycredits = mycredits - (10 + hpPropertyLv * (5 + hpPropertyLv / 3));
            PlayerPrefs.SetInt ("GameCredits", mycredits);
            hpPropertyLv++;
            PlayerPrefs.SetInt ("PlayerHpLv", hpPropertyLv);
            RefeshText ();
        } else if (lackNoticePos.transform.childCount < 1) {
            Instantiate (lackNotice, lackNoticePos.transform);
        }
    }

    /// <summary>
    /// The ad event's callback grants 10 credits.
    /// </summary>
    public void AddCredit () {
        AndroidTool.single.CallAdEvent (AndroidToolEnum.AddCoins, AddCreditBack);
    }

    void AddCreditBack () {
        PlayerPrefs.SetInt ("GameCredits", PlayerPrefs.GetInt ("GameCredits") + 10);
        RefeshText ();
    }

    /// <summary>
    /// Same cost rule and flow as UpHp, but for the thirst level and its own PlayerPrefs key.
    /// </summary>
    public void UpThirsty () {
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        if (mycredits >= 10 + thirstyPropertyLv * (5 + thirstyPropertyLv / 3)) {
            mycredits = mycredits - (10 + thirstyPropertyLv * (5 + thirstyPropertyLv / 3));
            PlayerPrefs.SetInt ("GameCredits", mycredits);
            thirstyPropertyLv++;
            PlayerPrefs.SetInt ("PlayerThirstyLv", thirstyPropertyLv);
            RefeshText ();
        } else if (lackNoticePos.transform.childCount < 1) {
            Instantiate (lackNotice, lackNoticePos.transform);
        }
    }

    /// <summary>
    /// Same cost rule and flow as UpHp, but for the hunger level.
    /// </summary>
    public void UpHug () {
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        if (mycredits >= 10 + hugPropertyLv * (5 + hugPropertyLv / 3)) {
            mycredits = mycredits - (10 + hugPropertyLv * (5 + hugPropertyLv / 3));
            PlayerPrefs.SetInt ("GameCredits", mycredits);
            hugPropertyLv++;
            PlayerPrefs.SetInt ("PlayerHugLv", hugPropertyLv);
            RefeshText ();
        } else if (lackNoticePos.transform.childCount < 1) {
            Instantiate (lackNotice, lackNoticePos.transform);
        }
    }

    /// <summary>
    /// Same cost rule and flow as UpHp, but for the ep level.
    /// </summary>
    public void UpEp () {
        int mycredits = PlayerPrefs.GetInt ("GameCredits");
        if (mycredits >= 10 + epPropertyLv * (5 + epPropertyLv / 3)) {
            mycredits = mycredits - (10 + epPropertyLv * (5 + epPropertyLv / 3));
            PlayerPrefs.SetInt ("GameCredits", mycredits);
            epPropertyLv++;
            PlayerPrefs.SetInt ("PlayerEpLv", epPropertyLv);
            RefeshText ();
        } else if (lackNoticePos.transform.childCount < 1) {
            Instantiate (lackNotice, lackNoticePos.transform);
        }
    }

    //プロパティアップ時のテキストを更新、レベルアップを物件に応じた表示
    public void RefeshText () {
        // Each price label repeats the cost formula from the matching Up method. The two must
        // change together, or the shown price will differ from the amount charged.
        hpt.text = (10 + (hpPropertyLv) * (5 + hpPropertyLv / 3)).ToString ();
        hpLvtext.text = "LV." + (hpPropertyLv).ToString ();

        tht.text = (10 + (thirstyPropertyLv) * (5 + thirstyPropertyLv / 3)).ToString ();
        thirstyLvtext.text = "LV." + (thirstyPropertyLv).ToString ();

        hugt.text = (10 + (hugPropertyLv) * (5 + hugPropertyLv / 3)).ToString ();
        hugLvtext.text = "LV." + (hugPropertyLv).ToString ();

        ept.text = (10 + (epPropertyLv) * (5 + epPropertyLv / 3)).ToString ();
        epLvtext.text = "LV." + (epPropertyLv).ToString ();
    }

    /// <summary>
    /// The index lives in a field until the ad callback fires, so the unlock goes to whatever index
    /// was passed last.
    /// </summary>
    public void UnLock (int i) {
        num = i;
        AndroidTool.single.CallAdEvent (AndroidToolEnum.LockLev, LockLevBack);
    }

    void LockLevBack () {
        // Uses the same key that RefreshLevel reads. For example, UnLock(3) stores "Level3" = 1,
        // and the refresh then hides Locks[3].
        PlayerPrefs.SetInt ("Level" + num, 1);
        RefreshLevel ();
    }

    void RefreshLevel () {
        // Only hides locks and never re-shows them, so a lock stays hidden for the rest of the
        // scene even if its key changes later.
        for (int i = 0; i < Locks.Length; i++) {
            if (PlayerPrefs.GetInt ("Level" + i).Equals (1)) {
                Locks[i].SetActive (false);
            }
        }
    }
}
