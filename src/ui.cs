/*
 * Stores the coin count in PlayerPrefs, switches mode-specific objects, and runs the shop with
 * three vertically draggable columns plus buy and in-app popups. Awake wires handlers to game, car
 * and best-score events, so stage start, clear and crash toggle the effect objects. It also opens
 * the quit popup on Escape outside play and the rate popup on qualifying new scores. A second
 * after load it reschedules two reminder notifications.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui : MonoBehaviour {

    public static int _coin = 0;
    public static int coin {
        get
        {
            if (PlayerPrefs.HasKey("coin"))
            {
                _coin = PlayerPrefs.GetInt("coin");
            }
            else
            {
                _coin = 77;
            }
            // Stored values are XOR-masked with 77. 100 coins are saved as 41, and 41 ^ 77 gives
            // 100 back. With no key yet, 77 ^ 77 yields 0.
            return _coin ^ 77;
        }
        set
        {
            _coin = value ^ 77;
            PlayerPrefs.SetInt("coin", _coin);
            // This needs the static tx_coin set in Awake; setting coin before then would hit a
            // null label.
            tx_coin.text = value.ToString();
        }
    }

    public game game;
    public static SystemLanguage language;
    public Text _tx_coin;
    public static Text tx_coin;
    public GameObject ef_clearCheck, ef_cross, ef_getChar;
    public GameObject pop_rate, pop_quit, pop_buy, pop_tut, pop_inApp;
    public GameObject shop;
    public GameObject[] shopLine;
    public GameObject[] noNeedBasicMode, noNeedVsMode;
    public static bool bl_getNewChar;

    public GameObject vsScore;

    private shopListLine targetShopListLine;

    // shop drag
    private bool bl_shop;
    private Transform dragTarget;
    private Vector3 prevDrag;
    private bool nowDrag;

    void Awake () {
        Invoke("pushNotice", 1f);
        tx_coin = _tx_coin;
        // Assigning coin to itself pushes the saved total into the label and saves the key, so a
        // first launch stores 0 coins.
        coin = coin;

        //* 언어
        language = Application.systemLanguage;

        // add listener
        game.OnGameCheckClear += HandleGameCheckClear;
        game.OnStageStart += HandleStartStage;
        car.OnCarCrash += HandleOnCarCrash;
        textBestScore.OnNewScore += HandleOnNewScore;

        //* 기본 이펙트 초기화
        ef_clearCheck.SetActive(false);
        ef_cross.SetActive(false);
        ef_getChar.SetActive(false);
    }

    void Start () {
	}

    public delegate void OnShopCloseEvent();
    public static event OnShopCloseEvent OnShopClose;

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape) && androidEscapeBt.focus == null && game.gameSt != gameEn.play)
        {
            pop_quit.SetActive(true);
        }

        // bl_shop is false while a popup covers the shop, so taps then do not start a column drag.
        if (bl_shop)
        {
            if (Input.GetMouseButtonDown(0))
            {
                startShopDrag();
            }
            if (Input.GetMouseButtonUp(0))
            {
                stopShopDrag();
            }
        }

        if (nowDrag)
        {
            // Scrolls the column by the pointer's vertical movement as a share of screen height,
            // times 10. A drag over half the screen moves it 5 world units.
            dragTarget.position += new Vector3(0, (Input.mousePosition.y - prevDrag.y) / Screen.height * 10, 0);
            prevDrag = Input.mousePosition;
        }
    }

    public void pushNotice()
    {
        // Cancelling first stops reminders from piling up across launches. The two notices carry
        // localizer's sample text, the second at double the first delay.
        UM_NotificationController.instance.CancelAllLocalNotifications();
        UM_NotificationController.instance.ScheduleLocalNotification("Cross or Crash", GetComponent<localizer>().sample, 345600);
        UM_NotificationController.instance.ScheduleLocalNotification("Cross or Crash", GetComponent<localizer>().sample, 345600 * 2);
    }

    public void startShopDrag()
    {
        prevDrag = Input.mousePosition;
        // Touch x splits the screen into thirds. For example, x at 50% of the width picks
        // shopLine[1].
        if (prevDrag.x / Screen.width < 0.33f)
        {
            dragTarget = shopLine[0].transform;
        }
        else if (prevDrag.x / Screen.width < 0.66f)
        {
            dragTarget = shopLine[1].transform;
        }
        else
        {
            dragTarget = shopLine[2].transform;
        }

        dragTarget.GetComponent<shopListLine>().bl_drag = true;
        nowDrag = true;
    }

    public void stopShopDrag()
    {
        nowDrag = false;
        // dragTarget stays null until a first drag, and closeShop and the popups call this even
        // without one.
        if (dragTarget != null)
        {
            dragTarget.GetComponent<shopListLine>().bl_drag = false;
        }
    }

    public void openShop()
    {
        shop.SetActive(true);
        bl_shop = true;
    }

    public void closeShop()
    {
        stopShopDrag();
        shop.SetActive(false);
        bl_shop = false;

        OnShopClose();
    }

    public modeEn modeSt { 
        set
        {
            // Each mode shows the other mode's noNeed list and hides its own. An object in both
            // lists ends up hidden in either mode.
            switch (value)
            {
                case modeEn.basic:
                    foreach(GameObject item in noNeedVsMode)
                    {
                        item.SetActive(true);
                    }
                    foreach (GameObject item in noNeedBasicMode)
                    {
                        item.SetActive(false);
                    }
                    break;
                case modeEn.vs:
                    foreach (GameObject item in noNeedBasicMode)
                    {
                        item.SetActive(true);
                    }
                    foreach (GameObject item in noNeedVsMode)
                    {
                        item.SetActive(false);
                    }
                    break;
            }
        }
    }

    public void openPopBuy(shopListLine tmp)
    {
        targetShopListLine = tmp;
        pop_buy.SetActive(true);
        // Popups turn bl_shop off and end any drag so taps inside them do not scroll columns;
        // closing them turns it back on.
        bl_shop = false;
        stopShopDrag();
    }

    public void closePopBuy()
    {
        pop_buy.SetActive(false);
        bl_shop = true;
    }

    public void buyChar()
    {
        // buy runs only if coin, read fresh from PlayerPrefs, covers the price; otherwise the
        // popup stays open.
        if (coin >= targetShopListLine.price)
        {
            targetShopListLine.buy();
            closePopBuy();
        }
    }

    public void getCharTarget( string code )
    {
        PlayerPrefs.SetInt(code, 1);
    }

    public void openPopInApp()
    {
        pop_inApp.SetActive(true);
        bl_shop = false;
        stopShopDrag();
    }

    public void closePopInApp()
    {
        pop_inApp.SetActive(false);
        bl_shop = true;
    }

    public void setVsSCore(string str)
    {
        vsScore.GetComponent<Text>().text = str;
    }

    public void quit()
    {
        Application.Quit();
    }

    int pop_rateCount;
    void HandleOnNewScore()
    {
        // After stage 5 and until the rate link stores wasRate, the popup shows on the 1st, 4th,
        // 7th qualifying score, and so on. The count runs 0, 1, 2, then resets after reaching 3.
        if (!PlayerPrefs.HasKey("wasRate") && global::game.currentStage > 5)
        {
            //Popup the rate menu
            if (pop_rateCount == 0)
            {
                pop_rate.SetActive(true);
            }
            pop_rateCount++;
        }
        if(pop_rateCount > 2)
        {
            pop_rateCount = 0;
        }
    }

    void HandleOnCarCrash()
    {
        ef_clearCheck.SetActive(false);
    }
    
    public void HandleGameCheckClear()
    {
        ef_clearCheck.SetActive(true);
    }

    public void HandleStartStage()
    {
        ef_clearCheck.SetActive(false);
        // Stage 1 shows neither effect. Later stages show the new-character effect once after
        // bl_getNewChar is set, and otherwise the cross effect.
        if (global::game.currentStage != 1)
        {
            if (bl_getNewChar)
            {
                ef_getChar.SetActive(true);
                bl_getNewChar = false;
            }
            else
            {
                ef_cross.SetActive(true);
            }
        }

    }

    public void resetPlayerPref()
    {
        PlayerPrefs.DeleteAll();
    }

    public void testCoin()
    {
        coin += 1000;
    }
}
