/*
 * Runs the betting screen of a four-dinosaur race. A coin wallet is loaded from PlayerPrefs, and
 * coins move one at a time between the wallet and four bet slots; each move recomputes that slot's
 * possible winnings. Starting hides slots with no bet, saves the reduced wallet, shows a countdown
 * and raises the race start event three seconds later. When the match-over event names the winner,
 * that slot's earnings are added to the wallet and saved. Between saves, the wallet and bets live
 * only in Text fields and are read back with int.Parse.
 */
using GameFramework.Event;
using GameFramework.Sound;
using TeltaTix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchForm : UGuiForm
{
    /// <summary>
    /// Holds the live wallet balance between saves; moneyText mirrors it.
    /// </summary>
    public Text walletText;
    public Text moneyText;
    public GameObject readyPlanel;
    public GameObject startPlanel;
    public GameObject overPanel;

    public Text readPanelLong_1Price;
    public Text readPanelLong_2Price;
    public Text readPanelLong_3Price;
    public Text readPanelLong_4Price;

    public Text startPanelLong_1Price;
    public Text startPanelLong_2Price;
    public Text startPanelLong_3Price;
    public Text startPanelLong_4Price;

    public Text readyBet1Text;
    public Text readyBet2Text;
    public Text readyBet3Text;
    public Text readyBet4Text;
    public Text earning_1;
    public Text earning_2;
    public Text earning_3;
    public Text earning_4;

    public Text bet1Text;
    public Text bet2Text;
    public Text bet3Text;
    public Text bet4Text;

    /// <summary>
    /// Payout multipliers per coin staked; GetPrice picks one by bet slot name, and initData writes
    /// them to the price labels.
    /// </summary>
    int jiaoLongPrice = 10;//10、6、4、2
    int longNiaoPrice = 6;
    int jiLongPrice = 4;
    int baoLongPrice = 2;

    /// <summary>
    /// Set by OnClickStartBtn and cleared by OnUpdate when the countdown ends. spendTime starts at
    /// 4, so the truncated display reads 3, 2, 1.
    /// </summary>
    bool IsStartGame = false;
    public Text timeText;
    float spendTime = 4;
    public Text firstText;

    public Text lastEarningText; //最终收入

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }
    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        GameEntry.Event.Subscribe(MatchOverEventArgs.EventId, dealOrder);
        initData();
    }
    protected internal override void OnResume()
    {
        base.OnResume();
    }
    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        if (IsStartGame)
        {
            // Trace: spendTime 4 drops to about 3.98 on the first frame and shows 3, then 2 once
            // below 3, then 1 once below 2. At 1 or less the countdown stops, resets to 4 and
            // clears the label, about three seconds after start, in step with CountDown's wait.
            spendTime -= Time.deltaTime;
            timeText.text = ((int)spendTime).ToString();
            Debug.Log("spendTine=" + spendTime);
            if (spendTime <= 1)
            {
                IsStartGame = false;
                spendTime = 4;
                timeText.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Resets the form for a new round. The wallet comes from the saved SaiMaCoin value, or 20 on
    /// first play; that default is not saved until a round starts or pays out. All bets are zeroed,
    /// only the ready panel is shown, and both result views under the over panel are hidden.
    /// </summary>
    void initData()
    {
        //钱包
        if (PlayerPrefs.HasKey("SaiMaCoin"))
        {
            walletText.text = PlayerPrefs.GetInt("SaiMaCoin").ToString();
            moneyText.text = PlayerPrefs.GetInt("SaiMaCoin").ToString();
        }
        else
        {
            walletText.text = "20";
            moneyText.text = walletText.text;
        }
        

        //投注
        bet1Text.text = "0";
        bet2Text.text = "0";
        bet3Text.text = "0";
        bet4Text.text = "0";

        //预计投注
        readyBet1Text.text = "0";
        readyBet2Text.text = "0";
        readyBet3Text.text = "0";
        readyBet4Text.text = "0";
        //比赂价格赋值
        readPanelLong_1Price.text = baoLongPrice.ToString();
        readPanelLong_2Price.text = jiLongPrice.ToString();
        readPanelLong_3Price.text = longNiaoPrice.ToString();
        readPanelLong_4Price.text = jiaoLongPrice.ToString();

        startPanelLong_1Price.text = baoLongPrice.ToString();
        startPanelLong_2Price.text = jiLongPrice.ToString();
        startPanelLong_3Price.text = longNiaoPrice.ToString();
        startPanelLong_4Price.text = jiaoLongPrice.ToString();

        readyPlanel.SetActive(true);
        startPlanel.SetActive(false);
        overPanel.SetActive(false);
        // Child 0 is the view shown when nothing was bet on the winner, and child 1 is the
        // earnings view; dealOrder picks one of them.
        overPanel.transform.GetChild(0).gameObject.SetActive(false);
        overPanel.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles the match-over event, whose _id is the winning slot from 1 to 4; any other id shows
    /// the over panel with neither result view. Stakes were already taken from the wallet when bet,
    /// so a win adds the whole earnings text. For example, 3 coins on slot 1 give earning_1 6, and
    /// a wallet of 17 becomes 23 and is saved. Coins bet on other slots are not returned.
    /// </summary>
    void dealOrder(object obj, GameEventArgs e)
    {
        MatchOverEventArgs args = e as MatchOverEventArgs;
        readyPlanel.SetActive(false);
        startPlanel.SetActive(false);
        overPanel.SetActive(true);
        if (args._id == 1)
        {
            firstText.text = GameEntry.Localization.GetString("MatchForm.Player1") + GameEntry.Localization.GetString("MatchForm.First");
            if (bet1Text.text == "0")
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(true);
                overPanel.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(false);
                overPanel.transform.GetChild(1).gameObject.SetActive(true);
                lastEarningText.text = GameEntry.Localization.GetString("MatchForm.LastEarning") + GameEntry.Localization.GetString("MatchForm.Unit") + earning_1.text + GameEntry.Localization.GetString("MatchForm.KongLongBi");
                // walletText and moneyText get the same addition, so both labels keep showing the
                // same balance.
                walletText.text = (int.Parse(earning_1.text) + int.Parse(walletText.text)).ToString();
                moneyText.text = (int.Parse(earning_1.text) + int.Parse(moneyText.text)).ToString();
                PlayerPrefs.SetInt("SaiMaCoin", int.Parse(walletText.text));
            }
        }
        else if (args._id == 2)
        {
            firstText.text = GameEntry.Localization.GetString("MatchForm.Player2") + GameEntry.Localization.GetString("MatchForm.First");
            if (bet2Text.text == "0")
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(true);
                overPanel.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(false);
                overPanel.transform.GetChild(1).gameObject.SetActive(true);
                lastEarningText.text = GameEntry.Localization.GetString("MatchForm.LastEarning") + GameEntry.Localization.GetString("MatchForm.Unit") + earning_2.text + GameEntry.Localization.GetString("MatchForm.KongLongBi");
                walletText.text = (int.Parse(earning_2.text) + int.Parse(walletText.text)).ToString();
                moneyText.text = (int.Parse(earning_2.text) + int.Parse(moneyText.text)).ToString();
                PlayerPrefs.SetInt("SaiMaCoin", int.Parse(walletText.text));
            }
        }
        else if (args._id == 3)
        {
            firstText.text = GameEntry.Localization.GetString("MatchForm.Player3") + GameEntry.Localization.GetString("MatchForm.First");
            if (bet3Text.text == "0")
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(true);
                overPanel.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(false);
                overPanel.transform.GetChild(1).gameObject.SetActive(true);
                lastEarningText.text = GameEntry.Localization.GetString("MatchForm.LastEarning") + GameEntry.Localization.GetString("MatchForm.Unit") + earning_3.text + GameEntry.Localization.GetString("MatchForm.KongLongBi");
                walletText.text = (int.Parse(earning_3.text) + int.Parse(walletText.text)).ToString();
                moneyText.text = (int.Parse(earning_3.text) + int.Parse(moneyText.text)).ToString();
                PlayerPrefs.SetInt("SaiMaCoin", int.Parse(walletText.text));
            }
        }
        else if (args._id == 4)
        {
            firstText.text = GameEntry.Localization.GetString("MatchForm.Player4") + GameEntry.Localization.GetString("MatchForm.First");
            if (bet4Text.text == "0")
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(true);
                overPanel.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                overPanel.transform.GetChild(0).gameObject.SetActive(false);
                overPanel.transform.GetChild(1).gameObject.SetActive(true);
                lastEarningText.text = GameEntry.Localization.GetString("MatchForm.LastEarning") + GameEntry.Localization.GetString("MatchForm.Unit") + earning_4.text + GameEntry.Localization.GetString("MatchForm.KongLongBi");
                walletText.text = (int.Parse(earning_4.text) + int.Parse(walletText.text)).ToString();
                moneyText.text = (int.Parse(earning_4.text) + int.Parse(moneyText.text)).ToString();
                PlayerPrefs.SetInt("SaiMaCoin", int.Parse(walletText.text));
            }
        }
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
        GameEntry.Event.Unsubscribe(MatchOverEventArgs.EventId, dealOrder);
    }
    void dealUnsubscribe(object obj, GameEventArgs e)
    {
        MatchOverEventArgs args = e as MatchOverEventArgs;
        readyPlanel.SetActive(true);
        startPlanel.SetActive(false);
        overPanel.SetActive(false);
    }

    /// <summary>
    /// Closes the form first, then announces the close to listeners through the global event
    /// system.
    /// </summary>
    public void OnClickCloseBtn()
    {
        Close();
        GameEntry.Event.Fire(MatchFormCloseEventArgs.EventId, new MatchFormCloseEventArgs());
    }

    /// <summary>
    /// Moves one coin from the wallet to the bet slot whose Text the button passes in; an
    /// unparsable bet counts as 0. With an empty wallet, the bet stays as it was, a no-money dialog
    /// opens and the wallet is forced to 0. Example: wallet 20 and bet1 at 0 become 19 and 1, and
    /// GetPrice sets earning_1 to 2.
    /// </summary>
    public void OnClickAddBtn(Text showText)//showText=bet1Text
    {
        //投注,增加
        Debug.Log("showText.name=" + showText.name);
        int num;
        bool isSuccess = int.TryParse(showText.text, out num);
        int walletNum = int.Parse(walletText.text);
        if (walletNum >= 1)
        {
            num++;
            showText.text = num.ToString();
            walletNum--;
            walletText.text = walletNum.ToString();
            moneyText.text = walletText.text;
        }
        else
        {
            DialogParams param = new DialogParams();
            param.Mode = 1;
            param.Message = GameEntry.Localization.GetString("MatchForm.NoMoney");
            GameEntry.UI.OpenDialog(param);

            walletText.text = "0";
            moneyText.text = walletText.text;
        }
        // GetPrice matches on the Text object's name, so only Texts named bet1 to bet4 update
        // their earnings.
        GetPrice(showText.name, num);
    }

    /// <summary>
    /// Returns one coin from the bet slot to the wallet. At 0 the bet cannot go lower, so a dialog
    /// opens and the bet is written back as 0. Example: bet2 at 3 and wallet 17 become 2 and 18,
    /// and earning_2 becomes 8.
    /// </summary>
    public void OnClickLessonBtn(Text showText)//showText=bet1Text
    {
        //投注,减少
        Debug.Log("showText.name=" + showText.name);
        int walletNum = int.Parse(walletText.text);
        int num;
        bool isSuccess = int.TryParse(showText.text, out num);
        if (num >= 1)
        {
            walletNum += 1;
            walletText.text = walletNum.ToString();
            moneyText.text = walletText.text;
            num--;
            showText.text = num.ToString();
            
        }
        else
        {
            DialogParams param = new DialogParams();
            param.Mode = 1;
            param.Message = GameEntry.Localization.GetString("MatchForm.NoDown");
            GameEntry.UI.OpenDialog(param);

            showText.text = "0";
        }
        GetPrice(showText.name, num);
    }

    /// <summary>
    /// Needs at least one non-zero bet; otherwise it only opens a dialog. With a bet in place, it
    /// switches to the start panel, hides the rows of slots with no bet, saves the wallet with
    /// stakes already taken off, and starts both the on-screen countdown and CountDown.
    /// </summary>
    public void OnClickStartBtn()
    {
        //可以开始游戏判定,是否投注,投注条件
        if (bet4Text.text == "0" && bet3Text.text == "0" && bet2Text.text == "0" && bet1Text.text == "0")
        {
            DialogParams param = new DialogParams();
            param.Mode = 1;
            param.Message = GameEntry.Localization.GetString("MatchForm.TouZhu");
            GameEntry.UI.OpenDialog(param);
        }
        else
        {

            //当前场只能调用一次,recyle
            if (readyPlanel == null)
            {
                Close();
            }
            readyPlanel.SetActive(false);
            startPlanel.SetActive(true);
            overPanel.SetActive(false);

            //马匹排序
            //四种投注情况,0,1,2,3,4,全为0不能投注
            /* A4,A3,A2,A1
             * A3,A2,A1,A4
             * A4,A2,A1,A3
             * A4,A3,A1,A2
             * A4,A3,A2,A1
             * ......*/
            if (bet1Text.text == "0")
            {
                // Bet rows are the parents of the bet Texts. Rows with a bet are moved to the
                // front in slot order, so the last one moved ends up first: bets on slots 1 and 3
                // end as 3 then 1, with the unbet rows hidden behind them.
                bet1Text.transform.parent.gameObject.SetActive(false);

                bet1Text.transform.parent.SetAsLastSibling();
            }
            else
            {
                bet1Text.transform.parent.gameObject.SetActive(true);
                //本场马匹
                bet1Text.transform.parent.SetAsFirstSibling();
            }
            if (bet2Text.text == "0")
            {
                bet2Text.transform.parent.gameObject.SetActive(false);
                bet2Text.transform.parent.SetAsLastSibling();
            }
            else
            {
                bet2Text.transform.parent.gameObject.SetActive(true);
                //本场马匹
                bet2Text.transform.parent.SetAsFirstSibling();
            }
            if (bet3Text.text == "0")
            {
                bet3Text.transform.parent.gameObject.SetActive(false);
                bet3Text.transform.parent.SetAsLastSibling();
            }
            else
            {
                bet3Text.transform.parent.gameObject.SetActive(true);
                //本场马匹
                bet3Text.transform.parent.SetAsFirstSibling();
            }
            if (bet4Text.text == "0")
            {
                bet4Text.transform.parent.gameObject.SetActive(false);
                bet4Text.transform.parent.SetAsLastSibling();
            }
            else
            {
                bet4Text.transform.parent.gameObject.SetActive(true);
                //本场马匹
                bet4Text.transform.parent.SetAsFirstSibling();
            }


            // Enables the countdown in OnUpdate. The wallet is saved here, so stakes stay deducted
            // even if the race never finishes.
            IsStartGame = true;

            PlayerPrefs.SetInt("SaiMaCoin", int.Parse(walletText.text));

            StartCoroutine(CountDown());

        }
    }

    /// <summary>
    /// Waits three seconds of scaled game time, about as long as the countdown display, then raises
    /// the start event once.
    /// </summary>
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(3f);
        GameEntry.Event.Fire(MatchStartEventArgs.EventId, new MatchStartEventArgs());
        Debug.Log("抛出游戏开始事件");
    }

    /// <summary>
    /// initData reloads the wallet from PlayerPrefs, which holds the balance saved at start or
    /// after a payout; the prepare event then goes out to other listeners.
    /// </summary>
    public void OnClickReStart()
    {
        initData();
        GameEntry.Event.Fire(MatchPrepareEventArgs.EventId, new MatchPrepareEventArgs());
    }

    /// <summary>
    /// Writes the bet count back into the slot's Text and sets its possible winnings to count times
    /// a multiplier: bet1 uses baoLongPrice 2, bet2 jiLongPrice 4, bet3 longNiaoPrice 6 and bet4
    /// jiaoLongPrice 10. Example: 5 coins on bet4 give earning_4 50. Any other name changes
    /// nothing.
    /// </summary>
    void GetPrice(string name, int price)
    {
        switch (name)
        {
            case "bet1":
                earning_1.text = (baoLongPrice * price).ToString();
                bet1Text.text = price.ToString();
                break;
            case "bet2":
                earning_2.text = (jiLongPrice * price).ToString();
                bet2Text.text = price.ToString();
                break;
            case "bet3":
                earning_3.text = (longNiaoPrice * price).ToString();
                bet3Text.text = price.ToString();
                break;
            case "bet4":
                earning_4.text = (jiaoLongPrice * price).ToString();
                bet4Text.text = price.ToString();
                break;
        }
    }
}
