/*
 * Drives a tabbed information panel for several game types, with tabs for rules, pay slip, ticket
 * history, daily results and report, plus a per-ticket bet details view. The history and result
 * tabs build a query URL from the current game type, the user name and calendar dates. They fetch
 * it with WWW in a coroutine, parse the JSON with LitJson and rebuild rows under the matching
 * scroll container. Parsed tickets are stored in GameController.Instance.gameHistory, and the
 * claim, print, delete and details actions later search that list by selectedTicket. Claims and
 * deletions go out as SFSObject extension requests, not over HTTP. The prepare methods and
 * DetailsPressed destroy old rows first, then size the content rect and place fresh prefab
 * instances at fixed offsets.
 */
using Galnevio;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that reaches other classes through the static instance field. Inspector buttons
/// call the On...Pressed methods. Each of those puts the pressed sprite on its own tab button, puts
/// the normal sprite on the others, and shows one tab through TabsActivate.
/// </summary>
public class InfoPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it reads null until this component's first Start has run.
    /// </summary>
    public static InfoPanel instance;

    /// <summary>
    /// Tab roots switched by TabsActivate. betDetailsTab is not part of TabsActivate; only
    /// DetailsPressed shows it and OnInfoPressed hides it.
    /// </summary>
    public GameObject rulesTab, payCheckTab, historyTab, reportTab, ResultTab,betDetailsTab;
    [Header("Calenders")]
    public CalendarController resultCalendar, fromCalendar,toCalendar;
    [Space]
    [Header("Prefabs")]
    public GameObject paySlipSlotPrefab;
    /// <summary>
    /// Row prefabs. The populate methods look up children of these by name or by index, so renaming
    /// or reordering children in a prefab breaks the text assignments.
    /// </summary>
    public GameObject gameHistoryPrefab, resultPrefab,BetDetailsItem;
    [Space]
    [Header("Contants")]
    public GameObject singlePaySlipCont;
    /// <summary>
    /// In every container the rows are parented under child 0's child 0. All the clear, size and
    /// parent calls go through that path, so the container hierarchy must keep it.
    /// </summary>
    public GameObject doublePaySlipCont, triplePaySlipCont, resultCont,gameHistoryCont,betDetailsCont;
    [Space]
    [Header("Buttons")]
    public Button rulesBtn;
    public Button historyBtn, payBtn,ReportBtn,ResultBtn;
    [Space]
    [Header("Game History Buttons")]
    public Button claimButtonGH;
    /// <summary>
    /// Action buttons of the history tab. PopulateGameHistory turns allClaimButtonGH and
    /// detailsButtonGH on or off from the rows it builds. It turns claim and cancel off only when
    /// the list is empty.
    /// </summary>
    public Button cancelButtonGH, allClaimButtonGH,detailsButtonGH;
    [Space]
    [Header("Loading Panels")]
    public GameObject resultLoadingPanel;
    /// <summary>
    /// Spinner shown while a history request runs. It is hidden when loadData fails or when
    /// PopulateGameHistory finishes.
    /// </summary>
    public GameObject gameHistoryLoadingPanel;
    /// <summary>
    /// Filled by loadResult from the result response and drawn by PrepareResultHistory.
    /// </summary>
    private List<ResultHistory> resulthistory = new List<ResultHistory>();
    [Space]
    public Sprite TabPressedSprite, TabNormalSprite;

    /// <summary>
    /// Id of the chosen ticket as text. ClaimTicket, PrintTicket and DeleteTicket parse it with
    /// Int32.Parse, and DetailsPressed compares it as a string. When it is null or empty, the first
    /// three do nothing.
    /// </summary>
    public string selectedTicket;
    /// <summary>
    /// Raw text of the last finished request. Both coroutines write it and then parse it straight
    /// away.
    /// </summary>
    private string data;

    public Toggle claimPrintT, cancelPrintT,allHistory;
    /// <summary>
    /// Start sets this to true. When it is false, PopulateGameHistory shows only two kinds of
    /// ticket: those of the current spin that are not cancelled, and wins that are neither claimed
    /// nor cancelled.
    /// </summary>
    public bool showAllHistory;
    public int[] tempI;
    /// <summary>
    /// Id that DeleteTicket resets to 0 and then fills from the matching ticket before it sends the
    /// delete request.
    /// </summary>
    private long ticketID;

    public Text playTotalT, wonTotalT, endPTotalT,commTotalTxt;


    /// <summary>
    /// Running totals. PopulateGameHistory sets them back to zero and adds each shown, finished,
    /// non-cancelled ticket.
    /// </summary>
    private int playTotal, wonTotal, endPTotal;
    private double commTotal;

    /// <summary>
    /// Sprites that JJResultProcess searches by name. A name is a two-letter code.
    /// </summary>
    public Sprite[] resultImages;

    /// <summary>
    /// Hides the result spinner and turns on show-all for history. Here the singleton reference is
    /// also published.
    /// </summary>
    void Start()
    {
        instance = this;
        resultLoadingPanel.SetActive(false);
        showAllHistory = true;
    }

    /// <summary>
    /// Hides the whole panel. The On...Pressed and OnInfoPressed entry points turn it back on.
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the rules tab only. No request is made here.
    /// </summary>
    public void OnRulesPressed()
    {
        ReportBtn.interactable = true;
        rulesBtn.GetComponent<Image>().sprite = TabPressedSprite;
        payBtn.GetComponent<Image>().sprite = TabNormalSprite;
        historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;
        gameObject.SetActive(true);

        TabsActivate(true, false, false,false,false);
    }

    /// <summary>
    /// Copies the toggle into UIManager.claimPrint. OnHistoryPressed writes the flag back into the
    /// toggle, and OnCloseInfoDialog saves it to PlayerPrefs.
    /// </summary>
    public void ClaimPrint()
    {
        if (claimPrintT.isOn)
            UIManager.Instance.claimPrint = true;
        else
            UIManager.Instance.claimPrint = false;
    }
    /// <summary>
    /// Same round trip as ClaimPrint, but for the cancelPrint flag and its toggle.
    /// </summary>
    public void CancelPrint()
    {
        if (cancelPrintT.isOn)
            UIManager.Instance.cancelPrint = true;
        else
            UIManager.Instance.cancelPrint = false;
    }

    /// <summary>
    /// Only changes the flag. The visible rows keep their old filter until PrepareGameHistory runs
    /// again after the next history request.
    /// </summary>
    public void AllHistory()
    {
        if (allHistory.isOn)
            showAllHistory = true;
        else
            showAllHistory = false;
    }

    /// <summary>
    /// Builds the pay slip from the bets held locally in GameController. Nothing is fetched from
    /// the server.
    /// </summary>
    public void OnPayCheckPressed()
    {
        ReportBtn.interactable = true;

        payBtn.GetComponent<Image>().sprite = TabPressedSprite;
        rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
        historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
        gameObject.SetActive(true);
        TabsActivate(false, true, false, false, false);
        PreparePayslip();
    }

    /// <summary>
    /// Returns the response body once the request has finished, and the marker "not loaded" before
    /// that. Both coroutines call it only after isDone, so they get the real text.
    /// </summary>
    string jsonData(WWW url)
    {
        if (url.isDone)
        {
            return url.text;
        }
        else
        {
            return "not loaded";
        }
    }

    /// <summary>
    /// Waits for the history request, then replaces GameController's gameHistory with the parsed
    /// tickets and redraws the history rows.
    /// </summary>
    IEnumerator loadData(WWW url)
    {

        Debug.Log(url.url);
        // Polls once per frame until the request ends, so the panel stays responsive while it
        // waits.
        while (!url.isDone)
            yield return null;
        data = jsonData(url);
        // On a network error, the existing gameHistory list and the rows built from it are left as
        // they are; only the spinner is hidden.
        if (url.error != null)
        {
            url.Dispose();
            gameHistoryLoadingPanel.SetActive(false);
            yield break;
        }
        url.Dispose();
        // The response is read as a top-level JSON array, and game.Count is the number of tickets.
        JsonData game = JsonMapper.ToObject(data);
        // Cleared before the rebuild, so tickets from an earlier request or date range are not
        // mixed with the new ones.
        Galnevio.GameController.Instance.gameHistory.Clear();

        for (int i = 0; i < game.Count; ++i)
        {
            // Each value must arrive with the JSON type it is cast to, or LitJson throws
            // InvalidCastException. For example, stokezPoints and a group prize must be parsed as
            // doubles, so a bare 5 fails where 5.0 works.
            int tId = (int)game[i]["ticketId"];
            int pCs = (int)game[i]["playedChips"];
            int wCs = (int)game[i]["winChips"];
            bool claimedd = (bool)game[i]["claimed"];
            int gameIdd = (int)game[i]["gameId"];
            double comm = (double)game[i]["stokezPoints"];
            string LN = (string)game[i]["luckyNo"];
            int PSV = (int)game[i]["bonusSpinVal"];
            string drawTime = (string)game[i]["spinTime"];
            string ticketTime = (string)game[i]["ticketTime"];
            bool canceled = (bool)game[i]["cancelled"];
            List<Bets> BetS = new List<Bets>();
            List<Bets> BetD = new List<Bets>();
            List<Bets> BetT = new List<Bets>();

            // The display id splits the numeric game id in half and puts a two-letter tag per game
            // type in the middle. For example, 123456 under the default case becomes "123TC456".
            // With an odd length the first half is shorter: 12345 gives n = 2 and "12TC345".
            string gg = gameIdd.ToString();
            int n;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameS2W_P:
                case UIManager.GameType.GameS2W2_P:
                    n = gg.Length / 2;
                    string q = gg.Substring(0, n);
                    string q2 = gg.Substring(n, gg.Length - n);
                    gg = q + "SW" + q2;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    n = gg.Length / 2;
                    string a = gg.Substring(0, n);
                    string a2 = gg.Substring(n, gg.Length - n);
                    gg = a + "DC" + a2;
                    break;
                case UIManager.GameType.GameJJ:
                    n = gg.Length / 2;
                    string j = gg.Substring(0, n);
                    string j2 = gg.Substring(n, gg.Length - n);
                    gg = j + "JJ" + j2;
                    break;
                case UIManager.GameType.LC12:
                    n = gg.Length / 2;
                    string l = gg.Substring(0, n);
                    string l2 = gg.Substring(n, gg.Length - n);
                    gg = l + "LC" + l2;
                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    n = gg.Length / 2;
                    string r = gg.Substring(0, n);
                    string r2 = gg.Substring(n, gg.Length - n);
                    gg = r + "RT" + r2;
                    break;
                default:
                    n = gg.Length / 2;
                    string t = gg.Substring(0, n);
                    string t2 = gg.Substring(n, gg.Length - n);
                    gg = t + "TC" + t2;
                    break;

            }
            string seatNo;
            int chips;
            int prize;


            // Bets are sorted into singles, doubles and triples by the length of seatNo. A seat of
            // any other length is read but kept in no list.
            for (int j = 0; j < game[i]["bets"].Count; j++)
            {
                seatNo = (string)game[i]["bets"][j]["seatNo"];
                chips = (int)game[i]["bets"][j]["chips"];
                prize = (int)game[i]["bets"][j]["prize"];
                Bets dd = new Bets(seatNo, chips, prize);
                if (seatNo.Length == 1)
                {
                    BetS.Add(dd);
                }
                else if (seatNo.Length == 2)
                {
                    BetD.Add(dd);
                }
                else if (seatNo.Length == 3)
                {
                    BetT.Add(dd);
                }
            }
            // Each group is sorted numerically by seat so that the bet details list them in order.
            BetS = sort(BetS);
            BetD = sort(BetD);
            BetT = sort(BetT);


            List<GroupBets> GroupBs = new List<GroupBets>();
            string Group, SeatNo;
            int Chips;
            double Prize;

            // Group bets are kept in server order and stored apart from the seat bets.
            for (int j = 0; j < game[i]["groupBets"].Count; j++)
            {
                Group = (string)game[i]["groupBets"][j]["group"];
                SeatNo = (string)game[i]["groupBets"][j]["seatNo"];
                Chips = (int)game[i]["groupBets"][j]["chips"];
                Prize = (double)game[i]["groupBets"][j]["prize"];
                GroupBets dd = new GroupBets(Group, SeatNo, Chips, Prize);
                GroupBs.Add(dd);
            }

            // The formatted id gg, not the numeric gameIdd, is stored as the ticket's game id.
            // Rows and the spin comparisons use that string.
            GameHistory gH = new GameHistory(gg, pCs, wCs, claimedd, tId, BetS, BetD, BetT, LN, PSV, drawTime, ticketTime, canceled, comm, GroupBs);
            Galnevio.GameController.Instance.gameHistory.Add(gH);
        }
        // The rows are redrawn once, after all tickets have been added.
        PrepareGameHistory();
    }

    /// <summary>
    /// Bubble sort done in place on the given list, ascending by the integer value of seatNo. The
    /// same list instance is returned. Pass i moves the i-th largest seat to position Count - i, so
    /// ["7","3","5"] ends as ["3","5","7"]. A seat that is not numeric makes int.Parse throw
    /// FormatException.
    /// </summary>
    public List<Bets> sort(List<Bets> numbers)
    {
        for (int i = 1; i <= numbers.Count; i++)
        {
            for (int j = 0; j < numbers.Count - i; j++)
            {
                if (int.Parse(numbers[j].seatNo) > int.Parse(numbers[j + 1].seatNo))
                {
                    var temp = numbers[j];
                    numbers[j] = numbers[j + 1];
                    numbers[j + 1] = temp;
                }
            }
        }
        return numbers;
        
    }

    /// <summary>
    /// The same in-place bubble sort on an int array. The array passed in is changed and then
    /// returned. For example, {4,1,3} becomes {1,3,4} after the first pass, and the later passes
    /// make no swaps.
    /// </summary>
    public int[] bubblesort(int[] numbers)
    {
        for (int i = 1; i <= numbers.Length; i++)
        {
            for (int j = 0; j < numbers.Length - i; j++)
            {
                if (numbers[j] > numbers[j + 1])
                {
                    var temp = numbers[j];
                    numbers[j] = numbers[j + 1];
                    numbers[j + 1] = temp;
                }
            }
        }

        return numbers;
    }

    /// <summary>
    /// Loads the history tab. When useDate is false, or when a calendar is empty, both ends of the
    /// range are today's midnight. When useDate is true, the range comes from fromCalendar and
    /// toCalendar.
    /// </summary>
    public void OnHistoryPressed(bool useDate = false)
    {
        ReportBtn.interactable = true;

        // The span from the Unix epoch to local midnight today, so its milliseconds are a
        // whole-day count. For example, a span of exactly one day gives 86400000. The "####"
        // format writes it with no decimal part.
        DateTime startDate = new DateTime(1970, 1, 1);
        DateTime currentDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        TimeSpan time = currentDate - startDate;

        // Pushes the stored print flags into the toggles so that the tab shows the current
        // settings.
        if (UIManager.Instance.claimPrint)
            claimPrintT.isOn = true;
        else
            claimPrintT.isOn = false;

        if (UIManager.Instance.cancelPrint)
            cancelPrintT.isOn = true;
        else
            cancelPrintT.isOn = false;

        string date0 = time.TotalMilliseconds.ToString("####");
        string date1 = time.TotalMilliseconds.ToString("####");

        if (useDate)
        {
            date0 = fromCalendar.date;
            date1 = toCalendar.date;
        }

        // An unset calendar gives an empty date, and that falls back to today's midnight value.
        if (date0 == string.Empty)
            date0 = time.TotalMilliseconds.ToString("####");

        if (date1 == string.Empty)
            date1 = time.TotalMilliseconds.ToString("####");

        gameHistoryLoadingPanel.SetActive(true);
        string url = string.Empty;

        // The time parameter is today's midnight whatever the chosen range.
        string timeS = time.TotalMilliseconds.ToString("####");
        string weblink = "http://203.0.113.10:8088/gameserver/printerGameResultREST/";
        // Picks the game code for the query from the game type. For RT1 to RT3, the enum value is
        // concatenated, which writes its name, so RT2 sends "RT2".
        switch (UIManager.Instance.gameType)
        {
            default:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=TC1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;

            case UIManager.GameType.GameS2W_P:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=STW1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;

            case UIManager.GameType.GameS2W2_P:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=STW2&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;

            case UIManager.GameType.DOUBLE_CHANCE_P:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=DC1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;

            case UIManager.GameType.GameJJ:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=JJ1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;

            case UIManager.GameType.LC12:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=LC12_1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;

            case UIManager.GameType.RT1:
            case UIManager.GameType.RT2:
            case UIManager.GameType.RT3:
                url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=" + UIManager.Instance.gameType + "&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                break;
        }

        // The tab is shown at once while the request runs in the coroutine. The old rows stay
        // visible until loadData rebuilds them.
        WWW www = new WWW(SFSConnect.ServerAddress(url));
        StartCoroutine(loadData(www));

        historyBtn.GetComponent<Image>().sprite = TabPressedSprite;
        payBtn.GetComponent<Image>().sprite = TabNormalSprite;
        rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;
        gameObject.SetActive(true);
        TabsActivate(false, false, true, false, false);
    }

    /// <summary>
    /// With history true, queries tickets for the from/to calendar range. With history false,
    /// queries results for the single day in resultCalendar. Either way, the child 0 of each
    /// calendar used is hidden before its date is read.
    /// </summary>
    public void viewResultPressed(bool history)
    {
        if (history)
        {
            gameHistoryLoadingPanel.SetActive(true);
            fromCalendar.transform.GetChild(0).gameObject.SetActive(false);
            toCalendar.transform.GetChild(0).gameObject.SetActive(false);
            // These dates are used as they are, with no fallback. An empty calendar sends an empty
            // fromDate or toDate.
            string date0 = fromCalendar.date;
            string date1 = toCalendar.date;

            string url = string.Empty;

            DateTime startDate = new DateTime(1970, 1, 1);
            DateTime currentDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            TimeSpan time = currentDate - startDate;
            string p = DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;

            string timeS = time.TotalMilliseconds.ToString("####");
            string weblink = "http://203.0.113.10:8088/gameserver/printerGameResultREST/";
            switch (UIManager.Instance.gameType)
            {
                default:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=TC1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;

                case UIManager.GameType.GameS2W_P:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=STW1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;

                case UIManager.GameType.GameS2W2_P:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=STW2&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;

                case UIManager.GameType.DOUBLE_CHANCE_P:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=DC1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;

                case UIManager.GameType.GameJJ:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=JJ1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;


                case UIManager.GameType.LC12:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=LC12_1&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;

                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    url = weblink + "index?username=" + Galnevio.GameController.Instance.userName + "&game=" + UIManager.Instance.gameType + "&fromDate=" + date0 + "&toDate=" + date1 + "&time=" + timeS;
                    break;
            }

            WWW www = new WWW(SFSConnect.ServerAddress(url));
            StartCoroutine(loadData(www));
        }
        else
        {
            resultLoadingPanel.SetActive(true);
            // The same day is sent as both fromDate and toDate, so the server is asked for one day
            // of results.
            string date = resultCalendar.date;
            resultCalendar.transform.GetChild(0).gameObject.SetActive(false);
            string url = string.Empty;
            DateTime startDate = new DateTime(1970, 1, 1);
            DateTime currentDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            TimeSpan time = currentDate - startDate;


            string timeS = time.TotalMilliseconds.ToString("####");
            string weblink = "http://203.0.113.10:8088/gameserver/printerGameResultREST/";
            switch (UIManager.Instance.gameType)
            {
                default:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=TC1&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;

                case UIManager.GameType.GameS2W_P:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=STW1&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;

                case UIManager.GameType.GameS2W2_P:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=STW2&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;

                case UIManager.GameType.DOUBLE_CHANCE_P:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=DC1&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;

                case UIManager.GameType.GameJJ:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=JJ1&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;

                case UIManager.GameType.LC12:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=LC12_1&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;

                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=" + UIManager.Instance.gameType + "&fromDate=" + date + "&toDate=" + date + "&time=" + timeS;
                    break;
            }
            WWW www = new WWW(SFSConnect.ServerAddress(url));
            // The response goes to loadResult, not loadData, so the results list is rebuilt and
            // the ticket list is left alone.
            StartCoroutine(loadResult(www));
        }
    }

    /// <summary>
    /// Waits for a result request, then rebuilds resulthistory from the JSON array and redraws the
    /// result rows.
    /// </summary>
    IEnumerator loadResult(WWW url)
    {
        while (!url.isDone)
            yield return null;

        Debug.Log(url.url);
        // Emptied before the response is checked.
        resulthistory.Clear();
        data = jsonData(url);
        // On error, only the result spinner is hidden and the coroutine stops before parsing.
        if (url.error != null)
        {
            url.Dispose();
            resultLoadingPanel.SetActive(false);
            yield break;
        }
        url.Dispose();
        JsonData game = JsonMapper.ToObject(data);

        for (int m = 0; m < game.Count; ++m)
        {
            string date = (string)game[m]["spinTime"];
            string lucky = (string)game[m]["luckyNo"];
            int bonus = (int)game[m]["bonusSpinVal"];
            string bon;
            // A bonus of 1 is labelled "N", and any other value is labelled as a multiplier. For
            // example, 3 gives "3X".
            if (bonus == 1)
                bon = "N";
            else
                bon = bonus + "X";
            ResultHistory rH = new ResultHistory(date, lucky, bon);
            resulthistory.Add(rH);
        }

        PrepareResultHistory();

    }

    /// <summary>
    /// Shows the result tab and asks listTodayGames with no date range. Only the time value goes
    /// with the user and game code.
    /// </summary>
    public void OnResultPressed()
    {
        ReportBtn.interactable = true;
        // The spinner stays up until PopulateResultHistory finishes or loadResult hits an error.
        resultLoadingPanel.SetActive(true);
        TabsActivate(false, false, false, false, true);
        string url = string.Empty;

        DateTime startDate = new DateTime(1970, 1, 1);
        DateTime currentDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        TimeSpan time = currentDate - startDate;


        string timeS = time.TotalMilliseconds.ToString("####");
        string weblink = "http://203.0.113.10:8088/gameserver/printerGameResultREST/";
        switch (UIManager.Instance.gameType)
        {
            default:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=TC1&time=" + timeS;
                break;

            case UIManager.GameType.GameS2W_P:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=STW1&time=" + timeS;
                break;

            case UIManager.GameType.GameS2W2_P:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=STW2&time=" + timeS;
                break;

            case UIManager.GameType.DOUBLE_CHANCE_P:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=DC1&time=" + timeS;
                break;

            case UIManager.GameType.GameJJ:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=JJ1&time=" + timeS;
                break;

            case UIManager.GameType.LC12:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=LC12_1&time=" + timeS;
                break;

            case UIManager.GameType.RT1:
            case UIManager.GameType.RT2:
            case UIManager.GameType.RT3:
                url = weblink + "listTodayGames?username=" + Galnevio.GameController.Instance.userName + "&game=" + UIManager.Instance.gameType + "&time=" + timeS;
                break;
        }

        WWW www = new WWW(SFSConnect.ServerAddress(url));
        StartCoroutine(loadResult(www));


        payBtn.GetComponent<Image>().sprite = TabNormalSprite;
        rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
        historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ResultBtn.GetComponent<Image>().sprite = TabPressedSprite;
        ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;
    }

    //Claim Ticket
    public void ClaimTicket()
    {
        // Sends a claim for the selected ticket only when all three conditions hold: the ticket is
        // not from the current spin, it won chips, and it is neither claimed nor cancelled.
        // Otherwise a status message explains why, and nothing is sent.
        if (selectedTicket != string.Empty && selectedTicket != null)
        {
            GameController gameController = Galnevio.GameController.Instance;
            foreach (GameHistory ticket in gameController.gameHistory)
            {
                // The loop runs over the whole list, so duplicate ticket ids would each be
                // handled.
                if (ticket.ticketId == System.Int32.Parse(selectedTicket))
                {
                    // A ticket whose game id matches the current spin is refused with
                    // LAST_SPIN_CANT_CLAIM before any other check.
                    if (ticket.gameId != gameController.spinID)
                    {
                        if (ticket.winChips > 0 && !ticket.claimed && !ticket.cancelled)
                        {
                            string ticketID = ticket.ticketId.ToString();
                            Sfs2X.Entities.Data.SFSObject objOut = new Sfs2X.Entities.Data.SFSObject();
                            objOut.PutUtfString("cmd", "claim_ticket");
                            objOut.PutLong("ticket_id", System.Convert.ToInt64(ticketID));
                            // The id is sent as a long under ticket_id. Any reply arrives through
                            // SFSConnect.
                            SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TICKET", objOut);
                        }
                        else if(ticket.luckyNo == string.Empty)
                            UIManager.Instance.UpdateStatusMsg(Constants.NO_RESULT);
                        else
                            UIManager.Instance.UpdateStatusMsg(Constants.INVALID_CLAIM);
                    }
                    else
                        UIManager.Instance.UpdateStatusMsg(Constants.LAST_SPIN_CANT_CLAIM);
                }
            }
        }
    }

    /// <summary>
    /// Collects the ids of every unclaimed, uncancelled winning ticket into
    /// GameController.allClaimTickets. It then asks the server to claim tickets for the calendar
    /// range.
    /// </summary>
    public void AllClaimTicket()
    {
        GameController gameController = Galnevio.GameController.Instance;
        // Cleared first, so the list holds only the tickets that qualify now.
        gameController.allClaimTickets.Clear();
        foreach (GameHistory ticket in gameController.gameHistory)
        {
            if (ticket.winChips > 0 && !ticket.claimed && !ticket.cancelled)
                gameController.allClaimTickets.Add(ticket.ticketId);
        }
        Debug.Log(gameController.allClaimTickets.Count + " all claim length");

        // Today's midnight in epoch milliseconds, used for any empty calendar.
        TimeSpan time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) - new DateTime(1970, 1, 1);
        // A non-empty calendar date must be a numeric string, or long.Parse throws
        // FormatException.
        long date0 = string.IsNullOrEmpty(fromCalendar.date) ? (long)time.TotalMilliseconds : long.Parse(fromCalendar.date);
        long date1 = string.IsNullOrEmpty(toCalendar.date) ? (long)time.TotalMilliseconds : long.Parse(toCalendar.date);

        // The request carries only the date range and the command. The collected ids stay on
        // GameController.
        Sfs2X.Entities.Data.SFSObject objOut = new Sfs2X.Entities.Data.SFSObject();
        objOut.PutUtfString("cmd", "claim_today_tickets");
        objOut.PutLong("from_date", date0);
        objOut.PutLong("to_date", date1);
        SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", objOut);
    }

    //Print Ticket
    public void PrintTicket()
    {
        // Reprints the selected ticket through the printer job. It needs the UIManager Print flag
        // and a non-empty history.
        if (selectedTicket != string.Empty && selectedTicket != null)
        {
            if (UIManager.Instance.Print && GameController.Instance.gameHistory.Count > 0)
            {
                foreach (GameHistory ticket in GameController.Instance.gameHistory)
                {
                    // Each history entry whose id matches is passed to CreateData as a REPRINT
                    // with 0 as the third argument.
                    if (ticket.ticketId == System.Int32.Parse(selectedTicket))
                        UIManager.Instance.printJob.CreateData(ticket, PrinterJob.PrintType.REPRINT, 0);
                }
            }
        }
    }

    //Normalize
    public static float Normalize(float current, float min, float max)
    {
        // Maps current onto [min, max] linearly. For example, 5 with min 0 and max 10 gives 0.5,
        // and 15 gives 1.5, because the result is not clamped. When max equals min, float division
        // by zero gives infinity or NaN rather than an exception.
        return (current - min) / (max - min);
    }


    public void DeleteTicket()
    {
        // Cancels a ticket only while its game id is the current spin. A matching ticket from any
        // other game shows TICKET_CANCEL_FAILED and returns before anything is sent.
        if (selectedTicket != string.Empty && selectedTicket != null)
        {
            Sfs2X.Entities.Data.SFSObject objOut = new Sfs2X.Entities.Data.SFSObject();
            GameController gameController = Galnevio.GameController.Instance;
            // Reset on each call so that an id from an earlier delete is not reused.
            ticketID = 0;

            foreach (GameHistory ticket in Galnevio.GameController.Instance.gameHistory)
            {
                if (ticket.ticketId == System.Int32.Parse(selectedTicket))
                {
                    if (ticket.gameId == Galnevio.GameController.Instance.spinID)
                        long.TryParse(ticket.ticketId.ToString(), out ticketID);
                    else
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.TICKET_CANCEL_FAILED);
                        return;
                    }
                }
            }
            // Sent with the delete command as a long under ticket_id.
            objOut.PutLong("ticket_id", ticketID);
            objOut.PutUtfString("cmd", "delete");
            SFSConnect.Instance.SendExtensionRequest("PRINTER_DELETE", objOut);
        }
    }

    /// <summary>
    /// Opens the panel at the first tab for the current game type. It also turns the all-history
    /// toggle off and, in most branches, blocks the header buttons until OnCloseInfoDialog releases
    /// them.
    /// </summary>
    public void OnInfoPressed()
    {
        // This changes the toggle only. showAllHistory changes too only if the toggle's change
        // event calls AllHistory.
        if (allHistory != null)
            allHistory.isOn = false;

        ReportBtn.interactable = true;
        switch (UIManager.Instance.gameType)
        {
            default:
                payBtn.GetComponent<Image>().sprite = TabPressedSprite;
                rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
                historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;

                UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                // Only the default game type clears the Game component's info text on open.
                UIManager.Instance.game.GetComponent<Game>().infoTextMsg.text = string.Empty;
                gameObject.SetActive(true);
                TabsActivate(false, false, true, false, false);
                betDetailsTab.SetActive(false);
                OnHistoryPressed();
                break;

            // Spin-to-win opens straight to history, with the history button shown as pressed.
            case UIManager.GameType.GameS2W_P:
                rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
                historyBtn.GetComponent<Image>().sprite = TabPressedSprite;
                ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;

                UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                gameObject.SetActive(true);
                TabsActivate(false, false, true, false, false);
                betDetailsTab.SetActive(false);
                OnHistoryPressed();
                break;

            // These types open on the result tab and request today's results through
            // OnResultPressed.
            case UIManager.GameType.GameS2W2_P:
                rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
                historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;

                UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                gameObject.SetActive(true);
                TabsActivate(false, false, false, false, true);
                betDetailsTab.SetActive(false);
                OnResultPressed();
                break;

            case UIManager.GameType.DOUBLE_CHANCE_P:
                rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
                historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;

                UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                gameObject.SetActive(true);
                TabsActivate(false, false, false, false, true);
                betDetailsTab.SetActive(false);
                OnResultPressed();
                break;

            case UIManager.GameType.GameJJ:
                rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
                historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;

                UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                gameObject.SetActive(true);
                TabsActivate(false, false, false, false, true);
                betDetailsTab.SetActive(false);
                OnResultPressed();
                break;

            // RT types only activate the panel and load history. The sprites and tab come from
            // OnHistoryPressed, and the header blocker is not set.
            case UIManager.GameType.RT1:
            case UIManager.GameType.RT3:
            case UIManager.GameType.RT2:
                gameObject.SetActive(true);
                OnHistoryPressed();
                break;

            case UIManager.GameType.LC12:
                historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
                ReportBtn.GetComponent<Image>().sprite = TabNormalSprite;

                UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                gameObject.SetActive(true);
                // This result tab is replaced immediately, because OnHistoryPressed calls
                // TabsActivate with history. The panel therefore ends on the history tab.
                TabsActivate(false, false, false, false, true);
                betDetailsTab.SetActive(false);
                OnHistoryPressed();
                break;
        }
    }

    /// <summary>
    /// Saves both print flags to PlayerPrefs as 1 or 0, hides the panel and frees the header
    /// buttons again.
    /// </summary>
    public void OnCloseInfoDialog()
    {
        if (UIManager.Instance.claimPrint)
            PlayerPrefs.SetInt("PJPGDcl", 1);
        else
            PlayerPrefs.SetInt("PJPGDcl", 0);

        if (UIManager.Instance.cancelPrint)
            PlayerPrefs.SetInt("PJPGDccl", 1);
        else
            PlayerPrefs.SetInt("PJPGDccl", 0);

        gameObject.SetActive(false);
        UIManager.Instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the three pay slip rows from the bets of the current round. Each seat's prize is
    /// its chips times the multiplier looked up by seat length.
    /// </summary>
    void PreparePayslip()
    {
        ClearPayslip(singlePaySlipCont);
        ClearPayslip(doublePaySlipCont);
        ClearPayslip(triplePaySlipCont);

        LinkedList<PayslipSlot> singleL = new LinkedList<PayslipSlot>();
        LinkedList<PayslipSlot> doubleL = new LinkedList<PayslipSlot>();
        LinkedList<PayslipSlot> tripleL = new LinkedList<PayslipSlot>();

        GameController gameController = Galnevio.GameController.Instance;
        // Maps each seat string to the chips placed on it. The length of a seat decides its row.
        Dictionary<string, int> seatBetDict = gameController.seatBetDict;

        foreach (string seat in seatBetDict.Keys)
        {
            int chip = seatBetDict[seat];
            // The multiplier is keyed by seat length. For example, if the map held 9 for length 2,
            // then seat "45" with 10 chips would show a prize of 90.
            int payOutMuiltiplier = gameController.betPriceMap[seat.Length];
            PayslipSlot payslipSlot = new PayslipSlot(seat, chip, chip * payOutMuiltiplier);

            // Seats longer than three characters get no row.
            switch (seat.Length)
            {
                case 1:
                    singleL.AddLast(payslipSlot);
                    break;

                case 2:
                    doubleL.AddLast(payslipSlot);
                    break;

                case 3:
                    tripleL.AddLast(payslipSlot);
                    break;
            }
        }

        // Each row is sorted by the numeric value of the seat before drawing, so "9" comes before
        // "10" in a mixed list.
        List<PayslipSlot> s = singleL.OrderBy(t => Convert.ToInt32(t.seat)).ToList();
        List<PayslipSlot> d = doubleL.OrderBy(t => Convert.ToInt32(t.seat)).ToList();
        List<PayslipSlot> tr = tripleL.OrderBy(t => Convert.ToInt32(t.seat)).ToList();

        PopulatePaySlip(s, 1);
        PopulatePaySlip(d, 2);
        PopulatePaySlip(tr, 3);
    }

    /// <summary>
    /// Shows exactly the tabs passed as true and hides the rest. The parameter order is rules,
    /// payCheck, history, report, result, which differs from the order of the SetActive calls
    /// below.
    /// </summary>
    void TabsActivate(bool rules, bool payCheck, bool history,bool report,bool result)
    {
        rulesTab.SetActive(rules);
        payCheckTab.SetActive(payCheck);
        historyTab.SetActive(history);
        ResultTab.SetActive(result);
        reportTab.SetActive(report);
    }

    /// <summary>
    /// Destroys every row under the container's inner content. Unity's Destroy takes effect at the
    /// end of the frame, so the old children are still counted until then.
    /// </summary>
    void ClearPayslip(GameObject payslipContainer)
    {
        foreach (Transform t in payslipContainer.transform.GetChild(0).GetChild(0))
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Redraws the result rows from resulthistory after clearing the old ones.
    /// </summary>
    void PrepareResultHistory()
    {
        ClearResultHistory(resultCont);
        PopulateResultHistory(resulthistory);
    }

    void ClearResultHistory(GameObject resultContainer)
    {
        foreach (Transform t in resultContainer.transform.GetChild(0).GetChild(0))
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Redraws the history rows from GameController's gameHistory after clearing the old ones.
    /// </summary>
    void PrepareGameHistory()
    {
        ClearGameHistory(gameHistoryCont);
        PopulateGameHistory(Galnevio.GameController.Instance.gameHistory);
    }

    void ClearGameHistory(GameObject gameHistoryContainer)
    {
        foreach (Transform t in gameHistoryContainer.transform.GetChild(0).GetChild(0))
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Shows the bet details for the selected ticket: singles, then doubles, then triples, then
    /// group bets, each as one row. If no ticket matches, the tab opens empty.
    /// </summary>
    public void DetailsPressed()
    {
        betDetailsTab.SetActive(true);
        // Clears the details container with the same child-destroying routine that the history
        // list uses.
        ClearGameHistory(betDetailsCont);

        GameHistory g = null;

        // The whole list is scanned, and the last ticket whose id text equals selectedTicket is
        // used.
        foreach (GameHistory gameHistory in Galnevio.GameController.Instance.gameHistory)
        {
            if (gameHistory.ticketId.ToString() == selectedTicket)
            {
                g = gameHistory;
            }
        }
        if (g == null)
            return;

        int a = 0;
        Vector2 cellSize = new Vector2(644, 50);
        List<GameObject> objects = new List<GameObject>();

        // Height is 50 × 36 × (seat bets + group bets). For example, 2 seat bets and 1 group bet
        // give 50 × (3 + 105) = 5400.
        betDetailsCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x, cellSize.y * ((g.BetS.Count + g.BetD.Count + g.BetT.Count) + ((g.BetS.Count + g.BetD.Count + g.BetT.Count) * 35) + (g.GroupBs.Count + (g.GroupBs.Count * 35))));
        betDetailsCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

        foreach (Bets bets in g.BetS)
        {
            GameObject item = Instantiate(BetDetailsItem);
            item.transform.SetParent(betDetailsCont.transform.GetChild(0).GetChild(0), false);
            string singles = string.Empty;

            // loadData puts only length-1 seats in BetS, so this branch labels every row "Single".
            // The same label code is repeated in the double and triple loops.
            if (bets.seatNo.Length == 1)
                singles = "Single : ";
            else if (bets.seatNo.Length == 2)
                singles = "Double : ";
            else if (bets.seatNo.Length == 3)
                singles = "Triple :";

            item.transform.GetChild(0).GetComponent<Text>().text = singles + bets.seatNo;
            item.transform.GetChild(1).GetComponent<Text>().text = bets.chips.ToString();
            item.transform.GetChild(2).GetComponent<Text>().text = bets.prize.ToString();

            // Names end in "D", so rows can be found by seat. Two groups with the same seat would
            // share a name.
            item.name = bets.seatNo + "D";
            objects.Add(item);

            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Row a sits at y = -(a × height + a × 10 + 20). For example, with a 50-high prefab
            // the rows fall at -20, -80 and -140.
            item.transform.localPosition = new Vector3(322, -(a * item.GetComponent<RectTransform>().sizeDelta.y + (a) * 10 + 20), 0);

            a++;

        }

        foreach (Bets bets in g.BetD)
        {
            GameObject item = Instantiate(BetDetailsItem);
            item.transform.SetParent(betDetailsCont.transform.GetChild(0).GetChild(0), false);
            string singles = string.Empty;

            if (bets.seatNo.Length == 1)
                singles = "Single : ";
            else if (bets.seatNo.Length == 2)
                singles = "Double : ";
            else if (bets.seatNo.Length == 3)
                singles = "Triple :";

            item.transform.GetChild(0).GetComponent<Text>().text = singles + bets.seatNo;
            item.transform.GetChild(1).GetComponent<Text>().text = bets.chips.ToString();
            item.transform.GetChild(2).GetComponent<Text>().text = bets.prize.ToString();

            item.name = bets.seatNo + "D";
            objects.Add(item);

            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(322, -(a * item.GetComponent<RectTransform>().sizeDelta.y + (a) * 10 + 20), 0);

            // a keeps counting across all four loops, so doubles continue below the singles rather
            // than starting at the top.
            a++;

        }

        foreach (Bets bets in g.BetT)
        {
            GameObject item = Instantiate(BetDetailsItem);
            item.transform.SetParent(betDetailsCont.transform.GetChild(0).GetChild(0), false);
            string singles = string.Empty;

            if (bets.seatNo.Length == 1)
                singles = "Single : ";
            else if (bets.seatNo.Length == 2)
                singles = "Double : ";
            else if (bets.seatNo.Length == 3)
                singles = "Triple :";

            item.transform.GetChild(0).GetComponent<Text>().text = singles + bets.seatNo;
            item.transform.GetChild(1).GetComponent<Text>().text = bets.chips.ToString();
            item.transform.GetChild(2).GetComponent<Text>().text = bets.prize.ToString();

            item.name = bets.seatNo + "D";
            objects.Add(item);

            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(322, -(a * item.GetComponent<RectTransform>().sizeDelta.y + (a) * 10 + 20), 0);

            a++;

        }

        // Group bet rows use child 0 as an image. Only JJ and LC12 fill them; for other game types
        // the prefab's own texts stay.
        foreach (GroupBets groupBets in g.GroupBs)
        {
            GameObject item = Instantiate(BetDetailsItem);
            item.transform.SetParent(betDetailsCont.transform.GetChild(0).GetChild(0), false);


            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ:
                   // JJ shows the seat's sprite, the chips and the prize in children 0 to 2.
                   item.transform.GetChild(0).GetComponent<Image>().sprite= JJResultProcess(groupBets.seatNo);
                   item.transform.GetChild(1).GetComponent<Text>().text = groupBets.chips.ToString();
                   item.transform.GetChild(2).GetComponent<Text>().text = groupBets.prize.ToString();
                    break;

                case UIManager.GameType.LC12:
                    item.transform.GetChild(0).GetComponent<Image>().sprite =LC12ResultProcess(groupBets.seatNo);
                  // LC12 shows the sprite, then the seat's 1-based index from GameLC12, the chips
                  // and the prize in children 0 to 3.
                  item.transform.GetChild(1).GetComponent<Text>().text = (UIManager.Instance.game.GetComponent<GameLC12>().getCurrentIndex(groupBets.seatNo) + 1).ToString();
                  item.transform.GetChild(2).GetComponent<Text>().text = groupBets.chips.ToString();
                  item.transform.GetChild(3).GetComponent<Text>().text = groupBets.prize.ToString();
                    break;
            }

            item.name = groupBets.seatNo + "D";
            objects.Add(item);

            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(322, -(a * item.GetComponent<RectTransform>().sizeDelta.y + (a) * 10 + 20), 0);

            a++;
        }
    }

    /// <summary>
    /// Fills one pay slip row. section 1, 2 or 3 selects the single, double or triple container.
    /// Any other value leaves item null, and the Find calls below throw.
    /// </summary>
    public void PopulatePaySlip(List<PayslipSlot> payslipSlots, int section)
    {
        int count = 0;
        Vector2 cellSize = new Vector2(89f, 69f);

        switch (section)
        {
            case 1:
                // Content width is 89 per slot. For example, 4 slots make it 356 wide.
                singlePaySlipCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * payslipSlots.Count, cellSize.y);
                break;

            case 2:
                doublePaySlipCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * payslipSlots.Count, cellSize.y);
                break;

            case 3:
                triplePaySlipCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * payslipSlots.Count, cellSize.y);
                break;
        }

        foreach (PayslipSlot payslipSlot in payslipSlots)
        {
            GameObject item = null;

            switch (section)
            {
                case 1:
                    item = Instantiate(paySlipSlotPrefab);
                    item.transform.SetParent(singlePaySlipCont.transform.GetChild(0).GetChild(0), false);
                    break;

                case 2:
                    item = Instantiate(paySlipSlotPrefab);
                    item.transform.SetParent(doublePaySlipCont.transform.GetChild(0).GetChild(0), false);
                    break;

                case 3:
                    item = Instantiate(paySlipSlotPrefab);
                    item.transform.SetParent(triplePaySlipCont.transform.GetChild(0).GetChild(0), false);
                    break;
            }

            item.transform.Find("NumberTxt").GetComponent<Text>().text = payslipSlot.seat;
            item.transform.Find("BetTxt").GetComponent<Text>().text = payslipSlot.chip.ToString();
            item.transform.Find("PrizeTxt").GetComponent<Text>().text = payslipSlot.winPrize.ToString();

            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Slot count sits at x = 20 + count × width + count × 10. For example, with an 89-wide
            // prefab the slots sit at 20, 119 and 218.
            item.transform.localPosition = new Vector3(20 + (count * item.GetComponent<RectTransform>().sizeDelta.x + (count) * 10), -50, 0f);
            count++;
        }
    }

    /// <summary>
    /// Hands the work to the Report component on the report tab, then marks the report button and
    /// shows that tab.
    /// </summary>
    public void OnReportPressed()
    {
        reportTab.GetComponent<Report>().OnReportPressed();
        payBtn.GetComponent<Image>().sprite = TabNormalSprite;
        rulesBtn.GetComponent<Image>().sprite = TabNormalSprite;
        historyBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ResultBtn.GetComponent<Image>().sprite = TabNormalSprite;
        ReportBtn.GetComponent<Image>().sprite = TabPressedSprite;
        TabsActivate(false, false, false,true,false);
    }

    /// <summary>
    /// Builds one history row per ticket that passes the filter. It fills the columns in a way that
    /// depends on game type, and it sums play, win, net and commission over the finished,
    /// non-cancelled tickets it shows.
    /// </summary>
    void PopulateGameHistory(List<GameHistory> gameHistoryList)
    {
        int count = 0, endP = 0;
        playTotal = 0;
        wonTotal = 0;
        endPTotal = 0;
        commTotal = 0;

        // With no tickets, all four action buttons are turned off.
        if (gameHistoryList.Count == 0)
        {
            allClaimButtonGH.interactable = false;
            claimButtonGH.interactable = false;
            detailsButtonGH.interactable = false;
            cancelButtonGH.interactable = false;
        }

        Vector2 cellSize = new Vector2(0f, 70f);
        Debug.Log("count: " + gameHistoryList.Count);
        // Content height is 70 per ticket in the list, including tickets the filter hides. For
        // example, 10 tickets give 700 even if only 3 rows show.
        gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x, cellSize.y * gameHistoryList.Count);
        gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

        GameController gameController = Galnevio.GameController.Instance;

        // All-claim and details start off on each rebuild. Details turns back on for a non-empty
        // list, and all-claim turns on when a PENDING row is drawn.
        allClaimButtonGH.interactable = false;
        detailsButtonGH.interactable = false;

        if (gameHistoryList.Count > 0)
            detailsButtonGH.interactable = true;

        foreach (GameHistory gameHistory in gameHistoryList)
        {
            // A row is shown in three cases: its ticket belongs to the current spin and is not
            // cancelled, it is an uncollected win, or show-all is on. Cancelled tickets of the
            // current spin therefore appear only with show-all.
            if (((gameHistory.gameId == GameController.Instance.spinID) && gameHistory.cancelled == false) || (((!gameHistory.claimed && !gameHistory.cancelled && gameHistory.winChips != 0) || showAllHistory)))
            {
                GameObject item = Instantiate(gameHistoryPrefab);
                item.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), false);
                item.transform.Find("TicketID").GetComponent<Text>().text = gameHistory.ticketId.ToString();
                item.transform.Find("BetTxt").GetComponent<Text>().text = gameHistory.playedChips.ToString();
                switch (UIManager.Instance.gameType)
                {
                    // A game type with no case here gets only ticket id, bet and ticket time
                    // filled in; the other texts stay as in the prefab.
                    case UIManager.GameType.JEETO:
                        item.transform.Find("GameIdTxt").GetComponent<Text>().text = gameHistory.gameId;
                        // Tickets of the current spin have no result yet, so their win, net,
                        // result and claim columns stay blank unless the ticket is cancelled. They
                        // add nothing to the totals.
                        if (gameHistory.gameId == gameController.spinID)
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("EndPTxt").GetComponent<Text>().text = string.Empty;

                            if (gameHistory.cancelled)
                            {
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("ResultTxt").GetComponent<Text>().text = string.Empty;

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;
                        }
                        else
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = gameHistory.winChips.ToString();

                            if (!gameHistory.cancelled)
                            {
                                // Cancelled tickets are left out of every total.
                                playTotal += gameHistory.playedChips;
                                commTotal += gameHistory.comm;

                                item.transform.Find("CommTxt").GetComponent<Text>().text = gameHistory.comm.ToString();
                            }

                            if (gameHistory.winChips > 0 && !gameHistory.cancelled)
                                wonTotal += gameHistory.winChips;


                            if (!gameHistory.cancelled)
                            {
                                // Net is played minus won. For example, 100 played and 250 won
                                // give -150, and that negative value goes into endPTotal.
                                endP = gameHistory.playedChips - gameHistory.winChips;
                                endPTotal = endPTotal + endP;
                                Debug.Log(endP + " " + endPTotal);
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = endP.ToString();

                                if (gameHistory.winChips == 0)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "NO WIN";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (gameHistory.claimed)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "DONE";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }
                                else
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "PENDING";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    // One pending win is enough to enable the claim-all button.
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = "0";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }

                            // The result column shows the lucky number and then either "-N" for a
                            // bonus of 1 or the multiplier, such as "7 -2X".
                            if (gameHistory.bonusSpinVal == 1)
                                item.transform.Find("ResultTxt").GetComponent<Text>().text = gameHistory.luckyNo + " -N";
                            else
                                item.transform.Find("ResultTxt").GetComponent<Text>().text = gameHistory.luckyNo + " -" + gameHistory.bonusSpinVal + "X";

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;

                        }
                        break;

                    // Double chance fills the row the same way as the JEETO case.
                    case UIManager.GameType.DOUBLE_CHANCE_P:
                        item.transform.Find("GameIdTxt").GetComponent<Text>().text = gameHistory.gameId;
                        if (gameHistory.gameId == gameController.spinID)
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("EndPTxt").GetComponent<Text>().text = string.Empty;

                            if (gameHistory.cancelled)
                            {
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("ResultTxt").GetComponent<Text>().text = string.Empty;

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;
                        }
                        else
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = gameHistory.winChips.ToString();

                            if (!gameHistory.cancelled)
                            {
                                playTotal += gameHistory.playedChips;
                                commTotal += gameHistory.comm;

                                item.transform.Find("CommTxt").GetComponent<Text>().text = gameHistory.comm.ToString();
                            }

                            if (gameHistory.winChips > 0 && !gameHistory.cancelled)
                                wonTotal += gameHistory.winChips;


                            if (!gameHistory.cancelled)
                            {
                                endP = gameHistory.playedChips - gameHistory.winChips;
                                endPTotal = endPTotal + endP;
                                Debug.Log(endP + " " + endPTotal);
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = endP.ToString();

                                if (gameHistory.winChips == 0)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "NO WIN";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (gameHistory.claimed)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "DONE";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }
                                else
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "PENDING";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = "0";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }

                            if (gameHistory.bonusSpinVal == 1)
                                item.transform.Find("ResultTxt").GetComponent<Text>().text = gameHistory.luckyNo + " -N";
                            else
                                item.transform.Find("ResultTxt").GetComponent<Text>().text = gameHistory.luckyNo + " -" + gameHistory.bonusSpinVal + "X";

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;

                        }
                        break;

                    // These types add no commission and leave CommTxt as in the prefab. A
                    // current-spin row also gets a blank draw time here.
                    case UIManager.GameType.GameS2W_P:
                    case UIManager.GameType.GameS2W2_P:
                    case UIManager.GameType.RT1:
                    case UIManager.GameType.RT2:
                    case UIManager.GameType.RT3:
                        item.transform.Find("GameIdTxt").GetComponent<Text>().text = gameHistory.gameId;
                        if (gameHistory.gameId == gameController.spinID)
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("EndPTxt").GetComponent<Text>().text = string.Empty;

                            if (gameHistory.cancelled)
                            {
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("ResultTxt").GetComponent<Text>().text = string.Empty;

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = string.Empty;
                        }
                        else
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = gameHistory.winChips.ToString();

                            if (!gameHistory.cancelled)
                                playTotal += gameHistory.playedChips;

                            if (gameHistory.winChips > 0 && !gameHistory.cancelled)
                                wonTotal += gameHistory.winChips;

                            // Net is computed for cancelled tickets too, but it is added only when
                            // the ticket is not cancelled, and those rows show "0".
                            endP = gameHistory.playedChips - gameHistory.winChips;
                            if (!gameHistory.cancelled)
                                endPTotal += endP;

                            if (!gameHistory.cancelled)
                            {
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = endP.ToString();

                                if (gameHistory.winChips == 0)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "NO WIN";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (gameHistory.claimed)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "DONE";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }
                                else
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "PENDING";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = "0";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }

                            if (gameHistory.bonusSpinVal == 1)
                                item.transform.Find("ResultTxt").GetComponent<Text>().text = gameHistory.luckyNo + " -N";
                            else
                                item.transform.Find("ResultTxt").GetComponent<Text>().text = gameHistory.luckyNo + " -" + gameHistory.bonusSpinVal + "X";

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;
                        }
                        break;

                    // JJ shows the result as a sprite in the ResultTxt child 0, with the bonus
                    // text in child 1. A current-spin row hides the sprite.
                    case UIManager.GameType.GameJJ:
                        item.transform.Find("GameIdTxt").GetComponent<Text>().text = gameHistory.gameId;
                        if (gameHistory.gameId == gameController.spinID)
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("EndPTxt").GetComponent<Text>().text = string.Empty;

                            if (gameHistory.cancelled)
                            {
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(false);
                            item.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = string.Empty;

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;
                        }
                        else
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = gameHistory.winChips.ToString();

                            if (!gameHistory.cancelled)
                            {
                                playTotal += gameHistory.playedChips;
                                commTotal += gameHistory.comm;

                                item.transform.Find("CommTxt").GetComponent<Text>().text = gameHistory.comm.ToString();
                            }

                            if (gameHistory.winChips > 0 && !gameHistory.cancelled)
                                wonTotal += gameHistory.winChips;


                            if (!gameHistory.cancelled)
                            {
                                endP = gameHistory.playedChips - gameHistory.winChips;
                                endPTotal = endPTotal + endP;
                                Debug.Log(endP + " " + endPTotal);
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = endP.ToString();

                                if (gameHistory.winChips == 0)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "NO WIN";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (gameHistory.claimed)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "DONE";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }
                                else
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "PENDING";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = "0";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }

                            item.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(true);
                            // The sprite comes from the two-character lucky number. If
                            // JJResultProcess finds no match it returns null, which leaves the
                            // image without a sprite.
                            item.transform.Find("ResultTxt").transform.GetChild(0).GetComponent<Image>().sprite = JJResultProcess(gameHistory.luckyNo);

                            if (gameHistory.bonusSpinVal == 1)
                                item.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = " -N";
                            else
                                item.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = " -" + gameHistory.bonusSpinVal + "X";


                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;

                        }
                        break;

                    // LC12 shows the result sprite in child 0, the 1-based index from GameLC12 in
                    // child 1 and the bonus in child 2.
                    case UIManager.GameType.LC12:
                        item.transform.Find("GameIdTxt").GetComponent<Text>().text = gameHistory.gameId;
                        if (gameHistory.gameId == gameController.spinID)
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("EndPTxt").GetComponent<Text>().text = string.Empty;

                            if (gameHistory.cancelled)
                            {
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = string.Empty;
                            item.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(false);
                            item.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                            item.transform.Find("ResultTxt").transform.GetChild(2).GetComponent<Text>().text = string.Empty;

                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;
                        }
                        else
                        {
                            item.transform.Find("WonTxt").GetComponent<Text>().text = gameHistory.winChips.ToString();

                            if (!gameHistory.cancelled)
                            {
                                playTotal += gameHistory.playedChips;
                                commTotal += gameHistory.comm;

                                item.transform.Find("CommTxt").GetComponent<Text>().text = gameHistory.comm.ToString();
                            }

                            if (gameHistory.winChips > 0 && !gameHistory.cancelled)
                                wonTotal += gameHistory.winChips;


                            if (!gameHistory.cancelled)
                            {
                                endP = gameHistory.playedChips - gameHistory.winChips;
                                endPTotal = endPTotal + endP;
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = endP.ToString();

                                if (gameHistory.winChips == 0)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "NO WIN";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (gameHistory.claimed)
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "DONE";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }
                                else
                                {
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().text = "PENDING";
                                    item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                item.transform.Find("EndPTxt").GetComponent<Text>().text = "0";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                                item.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }

                            item.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(true);
                            item.transform.Find("ResultTxt").transform.GetChild(0).GetComponent<Image>().sprite = LC12ResultProcess(gameHistory.luckyNo);
                            // getCurrentIndex is 0-based, so 1 is added for display.
                            item.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = (UIManager.Instance.game.GetComponent<GameLC12>().getCurrentIndex(gameHistory.luckyNo) + 1).ToString();
                            if (gameHistory.bonusSpinVal == 1)
                                item.transform.Find("ResultTxt").transform.GetChild(2).GetComponent<Text>().text = " -N";
                            else
                                item.transform.Find("ResultTxt").transform.GetChild(2).GetComponent<Text>().text = " -" + gameHistory.bonusSpinVal + "X";


                            item.transform.Find("DrawTimeTxt").GetComponent<Text>().text = gameHistory.DrawTime;

                        }
                        break;
                }

                item.transform.Find("TicketTimeTxt").GetComponent<Text>().text = gameHistory.ticketTime;
                // Rows are named by ticket id.
                item.name = gameHistory.ticketId.ToString();

                item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // Row count sits at y = -(count × (height + 10)), so only the rows actually drawn
                // advance the position.
                item.transform.localPosition = new Vector3(0f, -(count * item.GetComponent<RectTransform>().sizeDelta.y + count * 10), 0f);
                count++;
            }
        }

        // Totals are written once, after the loop, and the spinner is then hidden.
        playTotalT.text = playTotal.ToString();
        wonTotalT.text = wonTotal.ToString();
        endPTotalT.text = endPTotal.ToString();
        commTotalTxt.text = commTotal.ToString();
        gameHistoryLoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Builds a two-letter sprite name from a two-character code. The first character, 0 to 2,
    /// chooses J, Q or K, and the second, 0 to 3, chooses H, S, D or C, so "12" looks up "QD". A
    /// code of another length returns null. An unknown digit leaves its letter empty, so the name
    /// matches nothing.
    /// </summary>
    Sprite JJResultProcess(string data)
    {
        Sprite image=null;
        if (data.Length == 2)
        {
            string color = string.Empty;
            string sign = string.Empty;

            switch (data.Substring(0, 1))
            {

                case "0":
                    color = "J";
                    break;

                case "1":
                    color = "Q";
                    break;

                case "2":
                    color = "K";
                    break;
            }

            switch (data.Substring(1, 1))
            {

                case "0":
                    sign = "H";
                    break;

                case "1":
                    sign = "S";
                    break;

                case "2":
                    sign = "D";
                    break;

                case "3":
                    sign = "C";
                    break;
            }

            // The whole array is scanned, so if two sprites share a name the last one wins.
            foreach (Sprite sprite in resultImages)
            {
                if (sprite.name == color + sign)
                    image = sprite;
            }
        }

        return image;
    }

    /// <summary>
    /// Breaks a time string over two lines. Characters 0–8 make the first line, character 9 is
    /// dropped and characters 10–14 make the second line. A string shorter than 15 characters makes
    /// Substring throw.
    /// </summary>
    public string timeTxtDivider(string data)
    {
        string txt = data;
        string d1 = txt.Substring(0, 9);
        string d2 = txt.Substring(10, 5);

        txt = d1 + "\n" + d2;
        return txt;
    }

    /// <summary>
    /// Draws one row per result, with the time in Time and a result column that depends on game
    /// type, then hides the result spinner.
    /// </summary>
    void PopulateResultHistory(List<ResultHistory> resultHis)
    {
        int count = 0;
        Vector2 cellSize = new Vector2(743f, 70f);
        // Content is 743 wide and 70 high per result. For example, 12 results give a height of
        // 840.
        resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x, cellSize.y * resultHis.Count);
        resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

        foreach (ResultHistory g in resultHis)
        {
            GameObject item = Instantiate(resultPrefab);
            item.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);

            item.transform.Find("Time").GetComponent<Text>().text = g.date.ToString();
            switch (UIManager.Instance.gameType)
            {
                default:
                    // Game types without their own case show the result and lucky text joined by
                    // "-".
                    item.transform.Find("Result").GetComponent<Text>().text = g.result + "-" + g.lucky;
                    break;

                case UIManager.GameType.LC12:
                    GameLC12 gameLC12 = UIManager.Instance.game.GetComponent<GameLC12>();
                    // LC12 turns on the image and index children, which are off by default, then
                    // fills them with the sprite and the 1-based index.
                    item.transform.Find("Result").GetChild(0).GetComponent<Image>().enabled = true;
                    item.transform.Find("Result").GetChild(0).GetComponent<Image>().sprite = LC12ResultProcess(g.result);
                    item.transform.Find("Result").GetChild(1).GetComponent<Text>().enabled = true;
                    item.transform.Find("Result").GetChild(1).GetComponent<Text>().text = (gameLC12.getCurrentIndex(g.result) + 1).ToString();
                    break;

                case UIManager.GameType.GameJJ:
                    // JJ shows the result sprite with the lucky text after a dash.
                    item.transform.Find("Result").GetChild(0).GetComponent<Image>().sprite = JJResultProcess(g.result);
                    item.transform.Find("Result").GetChild(1).GetComponent<Text>().text = "-" + g.lucky;
                    break;
            }

            // Rows are named by position, such as "0R" and "1R".
            item.name = count + "R";

            item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(0f, -(count * item.GetComponent<RectTransform>().sizeDelta.y + count * 10), 0f);
            count++;
        }

        resultLoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Maps a code "ab" with a from 0 to 2 and b from 0 to 3 onto an index a × 4 + b into
    /// GameLC12's numberIcons. For example, "21" gives 9. Any unlisted code falls back to index 0
    /// and returns the first icon.
    /// </summary>
    Sprite LC12ResultProcess(string data)
    {
        Sprite image=null;
        int no = 0;

        switch (data)
        {
            case "00":
                no = 0;
                break;

            case "01":
                no = 1;
                break;

            case "02":
                no = 2;
                break;

            case "03":
                no = 3;
                break;

            case "10":
                no = 4;
                break;

            case "11":
                no = 5;
                break;

            case "12":
                no = 6;
                break;

            case "13":
                no = 7;
                break;

            case "20":
                no = 8;
                break;

            case "21":
                no = 9;
                break;

            case "22":
                no = 10;
                break;

            case "23":
                no = 11;
                break;
        }

        image=UIManager.Instance.game.GetComponent<GameLC12>().numberIcons[no];
        return image;
    }


    /// <summary>
    /// Clears both range calendars whenever the panel is hidden. The next history load then falls
    /// back to today unless new dates are picked.
    /// </summary>
    void OnDisable()
    {
        fromCalendar.Reset();
        toCalendar.Reset();
    }

    /// <summary>
    /// Destroys the pay slip and history rows when the panel itself is destroyed. The result and
    /// details rows are not cleared here.
    /// </summary>
    void OnDestroy()
    {
        ClearPayslip(singlePaySlipCont);
        ClearPayslip(doublePaySlipCont);
        ClearPayslip(triplePaySlipCont);
        ClearGameHistory(gameHistoryCont);
    }
}
