/*
 * Runs a ten-button skin shop whose ownership flags, equipped skin and credit balance are all kept
 * in PlayerPrefs. Start hides every equipped marker except u3 and wires each button, found by
 * name, to BuySkin. BuySkin either spends credits through BuyCheck and marks the skin owned, or
 * shows a single shortage notice, and then equips any owned skin. Update re-reads PlayerPrefs
 * every frame, giving owned buttons the owned sprites and showing only the marker that matches
 * NowSkin, so the view follows whatever BuySkin last wrote.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinsManager : MonoBehaviour
{
    /// <summary>
    /// unusePic1 becomes the normal sprite of an owned button, and unusePic2 becomes its pressed
    /// sprite through ChangeUnusePic.
    /// </summary>
    public Sprite unusePic1, unusePic2;
    public Sprite sp;
    /// <summary>
    /// Buttons for skins 1 to 10; Update restyles them from the hasBuySkin keys, while BuySkin
    /// restyles only the clicked sender.
    /// </summary>
    public GameObject skin1bt, skin2bt, skin3bt, skin4bt, skin5bt, skin6bt, skin7bt, skin8bt, skin9bt, skin10bt;
    public Text skinShopShowMoney;
    /// <summary>
    /// Prices in credits, one per purchasable skin; because they are public, values set in the
    /// Inspector replace these initializers. Skin 3 has no price because it is never bought.
    /// </summary>
    public int skin1Price = 150, skin2Price = 180, skin4Price = 300, skin5Price = 160, skin6Price = 170, skin7Price = 180, skin8Price = 190, skin9Price = 200, skin10Price = 200;
    /// <summary>
    /// Scene object names looked up in Start; each must also match a case label in BuySkin, since
    /// that switch dispatches on sender.name.
    /// </summary>
    List<string> btNames = new List<string>() { "buyskin1Button", "buyskin2Button", "buyskin3Button", "buyskin4Button", "buyskin5Button", "buyskin6Button", "buyskin7Button", "buyskin8Button", "buyskin9Button", "buyskin10Button" };
    public GameObject nowUsePic;
    /// <summary>
    /// Equipped markers, one per skin; Update shows only the one named by NowSkin.
    /// </summary>
    public GameObject u1, u2, u3, u4, u5, u6, u7, u8, u9, u10;
    /// <summary>
    /// Prefab instantiated under lackNoticePos when the credits are below a price.
    /// </summary>
    public GameObject lackNotice;
    public GameObject lackNoticePos;
    bool canBuys1 = true;
    private void Start()
    {
        // This lookup replaces any Inspector value, and the lackPos object must be active when
        // Start runs, or Find returns null and a shortage tap fails on childCount.
        lackNoticePos = GameObject.Find("lackPos");

        // Default view before Update reads NowSkin: only the skin 3 marker shows, matching skin 3
        // being owned from the start.
        u1.SetActive(false);
        u2.SetActive(false);
        u3.SetActive(true);
        u4.SetActive(false);
        u5.SetActive(false);
        u6.SetActive(false);
        u7.SetActive(false);
        u8.SetActive(false);
        u9.SetActive(false);
        u10.SetActive(false);

        // Each name must resolve to an active object with a Button; otherwise GetComponent is
        // called on null and Start stops with an exception.
        foreach (var s in btNames)
        {
           GameObject btGo= GameObject.Find(s);
           Button b= btGo.GetComponent<Button>();
            // btGo is declared inside the loop body, so each lambda captures its own button and
            // the click passes that button as the sender.
            b.onClick.AddListener(() => BuySkin(btGo));
        }
    }
    private void Update()
    {
        // Runs every frame: any skin whose key reads exactly "true" gets the owned sprite and
        // pressed sprite, so a purchase stored by BuySkin, including one from an earlier session,
        // shows without any further call.
        if (PlayerPrefs.GetString("hasBuySkin1") == "true")
        {
            skin1bt.GetComponent<Image>().sprite = unusePic1;
            skin1bt.GetComponent<Button>().spriteState = ChangeUnusePic();

        }

        if (PlayerPrefs.GetString("hasBuySkin2") == "true")
        {
            skin2bt.GetComponent<Image>().sprite = unusePic1;
            skin2bt.GetComponent<Button>().spriteState = ChangeUnusePic();

        }
        // Skin 3 is styled as owned unconditionally, with no PlayerPrefs check.
        skin3bt.GetComponent<Image>().sprite = unusePic1;
        skin3bt.GetComponent<Button>().spriteState = ChangeUnusePic();


        if (PlayerPrefs.GetString("hasBuySkin4") == "true")
        {
            skin4bt.GetComponent<Image>().sprite = unusePic1;
            skin4bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }

        if (PlayerPrefs.GetString("hasBuySkin5") == "true")
        {
            skin5bt.GetComponent<Image>().sprite = unusePic1;
            skin5bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }
        if (PlayerPrefs.GetString("hasBuySkin6") == "true")
        {
            skin6bt.GetComponent<Image>().sprite = unusePic1;
            skin6bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }
        if (PlayerPrefs.GetString("hasBuySkin7") == "true")
        {
            skin7bt.GetComponent<Image>().sprite = unusePic1;
            skin7bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }
        if (PlayerPrefs.GetString("hasBuySkin8") == "true")
        {
            skin8bt.GetComponent<Image>().sprite = unusePic1;
            skin8bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }
        if (PlayerPrefs.GetString("hasBuySkin9") == "true")
        {
            skin9bt.GetComponent<Image>().sprite = unusePic1;
            skin9bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }
        if (PlayerPrefs.GetString("hasBuySkin10") == "true")
        {
            skin10bt.GetComponent<Image>().sprite = unusePic1;
            skin10bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        }

            // Exactly one marker is shown when NowSkin is s1 to s10. For any other value, as
            // before any skin has been chosen, no branch matches and the markers keep their last
            // state, which is the u3-only state from Start.
            if (PlayerPrefs.GetString("NowSkin") == "s1")
        {
            u1.SetActive(true);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s2")
        {
            u1.SetActive(false);
            u2.SetActive(true);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s3")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(true);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s4")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(true);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s5")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(true);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s6")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(true);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s7")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(true);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s8")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(true);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s9")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(true);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s10")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(true);
        }
    }
    /// <summary>
    /// Click handler for every shop button. For a purchasable skin it runs two steps in order: buy
    /// if not owned, then equip if owned. Because the second step re-reads PlayerPrefs, a
    /// successful purchase equips in the same click, and a click on an owned skin only equips it
    /// without charging again.
    /// </summary>
    public void BuySkin(GameObject sender)
    {
   
        switch (sender.name)
        {
            case "buyskin1Button":
                {
               
                // Example: with 200 credits and skin1Price 150, BuyCheck leaves 50 and the key is
                // set. With 100 credits the notice branch runs and the key stays unset, so the
                // equip step below is skipped.
                if (PlayerPrefs.GetString("hasBuySkin1")!="true")
                    {
                        if (PlayerPrefs.GetInt("GameCredits") >= skin1Price)
                        {
                            BuyCheck(skin1Price);
                            PlayerPrefs.SetString("hasBuySkin1", "true");
                        }
                        else
                        {
                            // Only one shortage notice exists at a time: a new one is created only
                            // when lackPos has no child, so repeated taps without enough credits
                            // do not stack notices.
                            if (lackNoticePos.transform.childCount < 1)
                                Instantiate(lackNotice, lackNoticePos.transform);
                        }
                    }
                    // Reached right after a purchase or for a skin already owned; Update turns
                    // NowSkin s1 into the u1 marker.
                    if (PlayerPrefs.GetString("hasBuySkin1") == "true")
                    {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s1");
                    }
                }
                break;

            // Same buy-then-equip pattern as skin 1. Because the test is >=, exactly 180 credits
            // is enough for skin2Price and leaves 0.
            case "buyskin2Button":
                if (PlayerPrefs.GetString("hasBuySkin2") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin2Price)
                    {
                        BuyCheck(skin2Price);
                        PlayerPrefs.SetString("hasBuySkin2", "true");
                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }

                if (PlayerPrefs.GetString("hasBuySkin2") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s2");
                }

                break;

            // Skin 3 has no ownership key or price, so a click only restyles the button and equips
            // s3.
            case "buyskin3Button":
                sender.GetComponent<Image>().sprite = unusePic1;
                sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                PlayerPrefs.SetString("NowSkin", "s3");
                break;

            case "buyskin4Button":

                // Ownership is an exact match against "true"; any other stored value counts as not
                // owned and leads to a purchase attempt.
                if (PlayerPrefs.GetString("hasBuySkin4") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin4Price)
                    {
                        BuyCheck(skin4Price);
                        PlayerPrefs.SetString("hasBuySkin4", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin4") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s4");
                }
                break;

            case "buyskin5Button":

                if (PlayerPrefs.GetString("hasBuySkin5") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin5Price)
                    {
                        BuyCheck(skin5Price);
                        PlayerPrefs.SetString("hasBuySkin5", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin5") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s5");
                }
                break;

            case "buyskin6Button":

                if (PlayerPrefs.GetString("hasBuySkin6") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin6Price)
                    {
                        BuyCheck(skin6Price);
                        PlayerPrefs.SetString("hasBuySkin6", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin6") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s6");
                }
                break;

            case "buyskin7Button":

                if (PlayerPrefs.GetString("hasBuySkin7") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin7Price)
                    {
                        BuyCheck(skin7Price);
                        PlayerPrefs.SetString("hasBuySkin7", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin7") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s7");
                }
                break;

            case "buyskin8Button":

                if (PlayerPrefs.GetString("hasBuySkin8") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin8Price)
                    {
                        BuyCheck(skin8Price);
                        PlayerPrefs.SetString("hasBuySkin8", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin8") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s8");
                }
                break;

            case "buyskin9Button":

                if (PlayerPrefs.GetString("hasBuySkin9") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin9Price)
                    {
                        BuyCheck(skin9Price);
                        PlayerPrefs.SetString("hasBuySkin9", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin9") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s9");
                }
                break;

            case "buyskin10Button":

                if (PlayerPrefs.GetString("hasBuySkin10") != "true")
                {
                    if (PlayerPrefs.GetInt("GameCredits") >= skin10Price)
                    {
                        BuyCheck(skin10Price);
                        PlayerPrefs.SetString("hasBuySkin10", "true");

                    }
                    else
                    {
                        if (lackNoticePos.transform.childCount < 1)
                            Instantiate(lackNotice, lackNoticePos.transform);
                    }
                }
                if (PlayerPrefs.GetString("hasBuySkin10") == "true")
                {
                    sender.GetComponent<Image>().sprite = unusePic1;
                    sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                    PlayerPrefs.SetString("NowSkin", "s10");
                }
                break;

            // Reached when the sender's name matches no label, for example a button renamed in the
            // scene; only a log line is written, and nothing is bought or equipped.
            default:
                Debug.Log("none");
                break;
        }

    }

    /// <summary>
    /// Subtracts the price from the stored GameCredits and refreshes the shop's money text from the
    /// stored value. It does no balance check itself; every caller first tests GameCredits &gt;=
    /// price, so the result is zero or more, e.g. 160 credits minus skin5Price 160 gives 0.
    /// </summary>
    void BuyCheck(int price)
    {
        int tempcoins = PlayerPrefs.GetInt("GameCredits");
        tempcoins -= price;
        PlayerPrefs.SetInt("GameCredits", tempcoins);
        skinShopShowMoney.text = PlayerPrefs.GetInt("GameCredits").ToString();
    }
    /// <summary>
    /// Builds a fresh SpriteState with only pressedSprite set to unusePic2; the other state sprites
    /// keep their defaults, and the result replaces the button's whole sprite state.
    /// </summary>
    SpriteState ChangeUnusePic()
    {
        SpriteState s = new SpriteState();
        s.pressedSprite = unusePic2;
        return s;
    }

}
