/*
 * Fetches a player's game history over HTTP and turns the JSON into GameSummaryC records held in
 * gameSummary. It then shows totals and per-ticket rows in the UI. OnReportPressed (today only) or
 * OnViewReultPresed (calendar range) starts the loadData coroutine. loadData fills the list and
 * then either calls PopulateGameHistory directly or first runs loadDataGH, which appends per-room
 * entries. PopulateGameHistory writes the totals and re-enables the report button.
 * OnUnclaimedClicked and PrintReport read the list and totals afterwards, so they show whatever
 * the last completed load produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galnevio;
using SFSLitJson;
using UnityEngine;
using UnityEngine.UI;

public class Report : MonoBehaviour
{
    [Header("Calenders")] public CalendarController fromCalendar;

    public CalendarController toCalendar;

    [Space] private string data;

    public GameObject reportHistoryPrefab;

    public Transform reportHistoryContent;

    public GameObject reportHistoryTab;

    /// <summary>
    /// Base address for the LC12 game type. It is resolved once through SFSConnect.ServerAddress
    /// when the class is first used, and OnViewReultPresed appends the history path to it.
    /// </summary>
    public static readonly string baseURLLC12 = SFSConnect.ServerAddress("http://203.0.113.2:8081/star36/");

    /// <summary>
    /// JJResultProcess searches these sprites by name. Only two-letter names such as QD can match.
    /// </summary>
    public Sprite[] resultImages;
    /// <summary>
    /// Totals are filled by PopulateGameHistory and read by PrintReport, so they always hold the
    /// figures of the last populated list.
    /// </summary>
    private double playTotal;

    private double wonTotal;

    private double endPTotal;

    private double totalClaim;

    private double totalUnclaim;

    private double totalNtpPer;

    public Text date;

    public Text userName;

    public Text bet;

    public Text win;

    public Text endPoint;

    public Text commi;

    public Text claim;

    public Text unclaim;

    public Text ntp;

    public Text ntpPer;

    public string dateF;

    public string dateT;

    private double commiTotal;

    private double totalNtp;

    private string reportData;
    /// <summary>
    /// Shared by the loaders and the display methods. loadData clears the list before refilling it;
    /// loadDataGH only appends.
    /// </summary>
    public List<GameSummaryC> gameSummary = new List<GameSummaryC>();

    void Start()
    {
        reportHistoryTab.SetActive(false);
    }

    public void OnReportPressed()
    {
        gameObject.SetActive(true);
        gameSummary.Clear();
        reportHistoryTab.SetActive(false);
        // The button stays disabled until PopulateGameHistory, or a failed request in loadData or
        // loadDataGH, enables it again. A second press therefore cannot start an overlapping load.
        UIManager.Instance.infoPanel.GetComponent<InfoPanel>().ReportBtn.interactable = false;
        DateTime epochStart = new DateTime(1970, 1, 1);
        // Gives midnight of the current local day as milliseconds since the Unix epoch. Both query
        // dates get this value, so the request covers today only. The difference is a whole number
        // of days, so the "####" format yields plain digits.
        DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
            DateTime.Now.Day);
        var timeDifference = today - epochStart;
        string dateB = timeDifference.TotalMilliseconds.ToString("####");
        string dateC = timeDifference.TotalMilliseconds.ToString("####");
        string url = "http://203.0.113.1:8088/arcadehub/gameHistoryREST/playerGames?username="
                     + GameController.Instance.userName + "&fromDate=" + dateB + "&toDate=" + dateC;
        // The LC12 game type sends the same query to a different server.
        if (UIManager.Instance.gameType == UIManager.GameType.LC12)
        { url = "http://203.0.113.2:8081/star36/gameHistoryREST/playerGames?username="
              + GameController.Instance.userName + "&fromDate=" + dateB + "&toDate=" + dateC;}
        WWW playerGames = new WWW(SFSConnect.ServerAddress(url));
        StartCoroutine(loadData(playerGames));
    }

    public void OnUnclaimedClicked()
    {
        // Destroy is deferred to the end of the frame. childCount therefore stays fixed during
        // this loop, and every old row gets removed.
        for (int i = 0; i < reportHistoryContent.childCount; i++)
        {
            Destroy(reportHistoryContent.GetChild(i).gameObject);
        }

        int endP = 0;
        int idd = 0;
        playTotal = 0;
        wonTotal = 0;
        endPTotal = 0;
        // The content is 743 wide and 70 high per gameSummary entry, so 10 entries give 700. It is
        // then moved back to the top.
        Vector2 reportHistoryPrefabSize = new Vector2(743, 70);
        reportHistoryContent.GetComponent<RectTransform>().sizeDelta = new Vector2(reportHistoryPrefabSize.x,
            reportHistoryPrefabSize.y * gameSummary.Count);
        reportHistoryContent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        foreach (var gameSumm in gameSummary.ToArray())
        {
            
            // A row is shown for the current spin's game id. It is also shown for any entry that
            // is unclaimed, not cancelled and has a non-zero win.
            if (gameSumm.gameId == GameController.Instance.spinID ||
                (gameSumm.claimed == false && gameSumm.cancelled == false && gameSumm.winChips != 0))
            {
                if (gameSumm.cancelled)
                {
                    Debug.Log(gameSumm.claimed + " claimed");
                }

                GameObject reportHistoryTemp = Instantiate(reportHistoryPrefab);
                reportHistoryTemp.transform.SetParent(reportHistoryContent, false);

                reportHistoryTemp.transform.Find("TicketID").GetComponent<Text>().text =
                    (gameSumm.ticketId).ToString();
                reportHistoryTemp.transform.Find("BetTxt").GetComponent<Text>().text = (gameSumm.playedChips).ToString();
                reportHistoryTemp.transform.Find("GameIdTxt").GetComponent<Text>().text = (gameSumm.gameId).ToString();
                reportHistoryTemp.transform.Find("WonTxt").GetComponent<Text>().text = (gameSumm.winChips).ToString();

                // Cancelled tickets add nothing here. PopulateGameHistory at the end of this
                // method resets these totals and recomputes them over the whole list.
                if (gameSumm.cancelled == false)
                {
                    playTotal = playTotal + gameSumm.playedChips;
                }

                if (gameSumm.winChips > 0 && gameSumm.cancelled == false)
                {
                    wonTotal = wonTotal + gameSumm.winChips;
                }

                if (gameSumm.cancelled == false)
                {
                    // End point is played minus won, so 100 played and 40 won gives 60.
                    endP = gameSumm.playedChips - gameSumm.winChips;
                    endPTotal = endPTotal + endP;
                    reportHistoryTemp.transform.Find("EndPTxt").GetComponent<Text>().text = (endP).ToString();
                    // The order matters here. A zero win shows NO WIN even when claimed is true,
                    // and only non-zero wins are split into DONE and PENDING.
                    if (gameSumm.winChips == 0)
                    {
                        reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().text = "NO WIN";
                        reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                    }
                    else if (gameSumm.claimed)
                    {
                        reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().text = "DONE";
                        reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                    }
                    else
                    {
                        reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().text = "PENDING";
                        reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                    }
                }
                else
                {
                    // Cancelled tickets show zero end points and a red CANCELLED status.
                    reportHistoryTemp.transform.Find("EndPTxt").GetComponent<Text>().text = "0";
                    reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().text = "CANCELLED";
                    reportHistoryTemp.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                }

                // For this one game name, the two children show a sprite and a suffix text, and
                // the parent text is cleared. Other games hide both children and show the lucky
                // number as text.
                if (gameSumm.gameName == "Jeeto Joker")
                {
                    reportHistoryTemp.transform.Find("ResultTxt").GetChild(0).gameObject.SetActive(true);
                    reportHistoryTemp.transform.Find("ResultTxt").GetChild(1).gameObject.SetActive(true);
                    reportHistoryTemp.transform.Find("ResultTxt").GetChild(0).GetComponent<Image>().sprite =
                        JJResultProcess(gameSumm.luckyNo);
                    reportHistoryTemp.transform.Find("ResultTxt").GetComponent<Text>().text =
                        string.Empty;
                    // A bonus value of 1 is shown as -N. Any other value is shown as a multiplier,
                    // so 3 gives -3X.
                    if (gameSumm.bonusSpinVal == 1)
                    {
                        reportHistoryTemp.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text =
                            " -N";
                    }
                    else
                    {
                        reportHistoryTemp.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text =
                            " -" + (gameSumm.bonusSpinVal).ToString() + "X";
                    }
                }
                else
                {
                    reportHistoryTemp.transform.Find("ResultTxt").GetChild(0).gameObject.SetActive(false);
                    reportHistoryTemp.transform.Find("ResultTxt").GetChild(1).gameObject.SetActive(false);

                    if (gameSumm.bonusSpinVal == 1)
                    {
                        reportHistoryTemp.transform.Find("ResultTxt").GetComponent<Text>().text =
                            gameSumm.luckyNo + " -N";
                    }
                    else
                    {
                        reportHistoryTemp.transform.Find("ResultTxt").GetComponent<Text>().text =
                            gameSumm.luckyNo + " -" + (gameSumm.bonusSpinVal).ToString() + "X";
                    }
                }

                reportHistoryTemp.transform.Find("DrawTimeTxt").GetComponent<Text>().text =
                    (gameSumm.DrawTime).ToString();
                reportHistoryTemp.transform.Find("TicketTimeTxt").GetComponent<Text>().text =
                    (gameSumm.ticketTime).ToString();
                // Rows are named by index and placed 10 units apart. With a 70-unit row, index 2
                // sits at y = -(2*70 + 2*10) = -160.
                reportHistoryTemp.name = idd + "H";
                reportHistoryTemp.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                reportHistoryTemp.transform.localPosition = new Vector3(
                    0, -(idd * reportHistoryTemp.GetComponent<RectTransform>().sizeDelta.y +
                         idd * 10), 0);
                idd++;
            }
        }
        
        reportHistoryTab.SetActive(true);
        // The header totals are rebuilt from all of gameSummary, not only from the rows listed
        // above.
        PopulateGameHistory(gameSummary);
    }

    /// <summary>
    /// Builds a two-letter sprite name from a two-digit code. The first digit 0–2 gives J, Q or K;
    /// the second digit 0–3 gives H, S, D or C. For example, "12" gives "QD". Any other length, an
    /// unmapped digit or a missing sprite returns null. If several sprites share the name, the last
    /// one in the array wins.
    /// </summary>
    private Sprite JJResultProcess(string data)
    {
        Sprite sprite = null;
        if (data.Length == 2)
        {
            string symbolS = string.Empty;
            string symbolT = string.Empty;
            switch (data.Substring(0, 1))
            {
                case "0":
                    symbolS = "J";
                    break;

                case "1":
                    symbolS = "Q";
                    break;

                case "2":
                    symbolS = "K";
                    break;
            }

            switch (data.Substring(1, 1))
            {
                case "0":
                    symbolT = "H";
                    break;
                case "1":
                    symbolT = "S";
                    break;
                case "2":
                    symbolT = "D";
                    break;
                case "3":
                    symbolT = "C";
                    break;
            }

            foreach (Sprite img in resultImages)
            {
                if (img.name == symbolS + symbolT)
                {
                    sprite = img;
                }
            }
        }

        return sprite;
    }

    /// <summary>
    /// Returns the downloaded text, or the fixed text "not loaded" while the request is still
    /// running. Both callers only call it after isDone.
    /// </summary>
    private string jsonDataParse(WWW url)
    {
        if (url.isDone)
        {
            return url.text;
        }

        return "not loaded";
    }

    /// <summary>
    /// Polls the request once per frame and then rebuilds gameSummary from the JSON. On a network
    /// error it only re-enables the report button and leaves gameSummary untouched.
    /// </summary>
    private IEnumerator loadData(WWW url)
    {
        while (!url.isDone)
            yield return null;
        if (!string.IsNullOrEmpty(url.error))
        {
            UIManager.Instance.infoPanel.GetComponent<InfoPanel>().ReportBtn.interactable = true;
            yield break;
        }
        data = jsonDataParse(url);
        Debug.Log(url.url);
        // The response is an array of arrays. Index 0 holds fully detailed tickets and index 1
        // holds summary-only entries; any later index is ignored.
        JsonData data1 = JsonMapper.ToObject(data);
        string gameID = string.Empty;
        gameSummary.Clear();
        for (int i = 0; i < data1.Count; i++)
        {
            if (i == 0)
            {
                for (int j = 0; j < data1[i].Count; j++)
                {
                    int pCs = (int) data1[i][j]["playedChips"];
                    int wCs = (int) data1[i][j]["winChips"];
                    int gameIdd = (int) data1[i][j]["gameId"];
                    int PSV = (int) data1[i][j]["bonusSpinVal"];
                    string LN = (string) data1[i][j]["luckyNo"];
                    string gameName = (string) data1[i][j]["gameName"];
                    string deviceType = (string) data1[i][j]["deviceType"];
                    gameID = gameIdd.ToString();
                    double comm = (double) data1[i][j]["stokezPoints"];
                    string agentName = (string) data1[i][j]["agent"];
                    // For the listed games, a two-letter tag is inserted at the middle of the id's
                    // digits, so 123456 becomes 123TC456. With an odd length the extra digit goes
                    // to the suffix, so 12345 becomes 12TC345. Other game names keep the plain
                    // number.
                    switch (gameName)
                    {
                        case "Play Jeeto":
                        case "Khelo Jeeto":
                        case "Play Smart":
                            int k = gameID.Length / 2;
                            string prefix = gameID.Substring(0, k);
                            string suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "TC" + suffix;
                            break;
                        case "Double Chance":
                            k = gameID.Length / 2;
                            prefix = gameID.Substring(0, k);
                            suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "DC" + suffix;
                            break;
                        case "Spin2win":
                            k = gameID.Length / 2;
                            prefix = gameID.Substring(0, k);
                            suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "SW" + suffix;
                            break;
                        case "Lucky Win":
                            k = gameID.Length / 2;
                            prefix = gameID.Substring(0, k);
                            suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "LW" + suffix;
                            break;
                    }

                    int tId = (int) data1[i][j]["ticketId"];
                    bool claimedd = (bool) data1[i][j]["claimed"];
                    string drawTime = (string) data1[i][j]["spinTime"];
                    string ticketTime = (string) data1[i][j]["ticketTime"];
                    bool canceled = (bool) data1[i][j]["cancelled"];
                    List<Bets> betBoardS = new List<Bets>();
                    List<Bets> betBoardD = new List<Bets>();
                    List<Bets> betBoardT = new List<Bets>();
                    for (int betCounter = 0; betCounter < data1[i][j]["bets"].Count; betCounter++)
                    {
                        string seatNo = (string) data1[i][j]["bets"][betCounter]["seatNo"];
                        int chips = (int) data1[i][j]["bets"][betCounter]["chips"];
                        int prize = (int) data1[i][j]["bets"][betCounter]["prize"];
                        Bets bets = new Bets(seatNo, chips, prize);
                        // Bets are split by seat-number length into single, double and triple
                        // boards. Seats of any other length are dropped.
                        switch (seatNo.Length)
                        {
                            case 1:
                                betBoardS.Add(bets);
                                break;
                            case 2:
                                betBoardD.Add(bets);
                                break;
                            case 3:
                                betBoardT.Add(bets);
                                break;
                        }
                    }
                    // Each board is sorted in place by numeric seat value.
                    Sort(betBoardS);
                    Sort(betBoardD);
                    Sort(betBoardT);
                    GameSummaryC gm = new GameSummaryC(gameName, deviceType, gameID, pCs,
                        wCs, claimedd, tId, betBoardS, betBoardD, betBoardT, LN, PSV, drawTime, ticketTime,
                        canceled, comm);
                    gameSummary.Add(gm);
                }
            }

            if (i == 1)
            {
                
                for (int j = 0; j < data1[i].Count; j++)
                {
                    int pCs = (int) data1[i][j]["playedChips"];
                    int wCs = (int) data1[i][j]["winChips"];
                    int gameIdd = (int) data1[i][j]["gameId"];
                    int PSV = (int) data1[i][j]["bonusSpinVal"];
                    string LN = (string) data1[i][j]["luckyNo"];
                    string gameName = (string) data1[i][j]["gameName"];
                    string deviceType = (string) data1[i][j]["deviceType"];
                    gameID = gameIdd.ToString();
                    double comm = (double) data1[i][j]["stokezPoints"];
                    switch (gameName)
                    {
                        case "Play Jeeto":
                        case "Khelo Jeeto":
                        case "Play Smart":
                            int k = gameID.Length / 2;
                            string prefix = gameID.Substring(0, k);
                            string suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "TC" + suffix;
                            break;
                        case "Double Chance":
                            k = gameID.Length / 2;
                            prefix = gameID.Substring(0, k);
                            suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "DC" + suffix;
                            break;
                        case "Spin2win":
                            k = gameID.Length / 2;
                            prefix = gameID.Substring(0, k);
                            suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "SW" + suffix;
                            break;
                        case "Lucky Win":
                            k = gameID.Length / 2;
                            prefix = gameID.Substring(0, k);
                            suffix = gameID.Substring(k, gameID.Length - k);
                            gameID = prefix + "LW" + suffix;
                            break;
                    }

                    // These entries carry no ticket, time, cancel or bet fields, so they get fixed
                    // values: ticket 1, claimed, not cancelled and empty boards. Because they are
                    // marked claimed, their wins count toward totalClaim in PopulateGameHistory.
                    int tId = 1;
                    bool claimedd = true;
                    string drawTime = "spinTime";
                    string ticketTime = "ticketTime";
                    bool canceled = false;
                    List<Bets> betBoardS = new List<Bets>();
                    List<Bets> betBoardD = new List<Bets>();
                    List<Bets> betBoardT = new List<Bets>();
                    Sort(betBoardS);
                    Sort(betBoardD);
                    Sort(betBoardT);
                    GameSummaryC gm = new GameSummaryC(gameName, deviceType, gameID, pCs,
                        wCs, claimedd, tId, betBoardS, betBoardD, betBoardT, LN, PSV, drawTime, ticketTime,
                        canceled, comm);
                    gameSummary.Add(gm);
                }
            }
        }

        // The UIManager flag chooses between totals from this response alone and totals computed
        // after loadDataGH has appended the per-room history.
        if (!UIManager.Instance.calculateReportFromGameHistory)
        {
            PopulateGameHistory(gameSummary);
        }
        else
        {
            StartCoroutine(loadDataGH());
        }
    }

    /// <summary>
    /// Maps the loop index of loadDataGH to a room name. Any index outside 0–3 yields an empty
    /// string.
    /// </summary>
    private string GameRoomName(int index)
    {
        string roomName = string.Empty;

        switch (index)
        {
            case 0:
                roomName = "TC1";
                break;
            case 1:
                roomName = "DC1";
                break;
            case 2:
                roomName = "STW1";
                break;
            case 3:
                roomName = "JJ1";
                break;
        }

        return roomName;
    }

    /// <summary>
    /// Requests the history of each of the four rooms in turn, waiting for each before the next. It
    /// appends one entry per record to gameSummary without clearing it. If any request fails, it
    /// re-enables the report button and stops. Entries from earlier rooms then stay in the list,
    /// and the totals are not refreshed.
    /// </summary>
    private IEnumerator loadDataGH()
    {
        for (int j = 0; j < 4; j++)
        {
            string url1 = "http://203.0.113.1:8088/arcadehub/gameHistoryREST/index?username="
                          + GameController.Instance.userName + "&gameName=" + GameRoomName(j);
            Debug.Log(url1);
            WWW url = new WWW(SFSConnect.ServerAddress(url1));
            while (!url.isDone)
            {
                yield return null;
            }

            if (!string.IsNullOrEmpty(url.error))
            {
                UIManager.Instance.infoPanel.GetComponent<InfoPanel>().ReportBtn.interactable = true;
                yield break;
            }

            data = jsonDataParse(url);
            JsonData data1 = JsonMapper.ToObject(data);
            Debug.Log("count : " + data1.Count);

            for (int i = 0; i < data1.Count; i++)
            {
                int pCs = (int) data1[i]["playedChips"];
                int wCs = (int) data1[i]["winChips"];
                int gameIdd = (int) data1[i]["gameId"];

                string result = (string) data1[i]["luckyNo"];
                List<Bets> betBoardS = new List<Bets>();
                List<Bets> betBoardD = new List<Bets>();
                List<Bets> betBoardT = new List<Bets>();
                string gameID = gameIdd.ToString();
                // This is the same middle insertion as in loadData, but the tag comes from the
                // room. For example, 123456 in room DC1 becomes 123DC456.
                int k = gameID.Length / 2;
                string prefix = gameID.Substring(0, k);
                string suffix = gameID.Substring(k, gameID.Length - k);
                switch (GameRoomName(j))
                {
                    case "TC1":
                        gameID = prefix + "TC" + suffix;
                        break;
                    case "STW1":
                        gameID = prefix + "SW" + suffix;
                        break;
                    case "DC1":
                        gameID = prefix + "DC" + suffix;
                        break;
                    case "JJ1":
                        gameID = prefix + "JJ" + suffix;
                        break;
                }

                int playerPoint = pCs - wCs;
                // Only the id and the chip counts come from the record; every other field is
                // fixed. Because claimed is false, these wins count as unclaimed in
                // PopulateGameHistory.
                GameSummaryC gm = new GameSummaryC("gameName", "deviceType",
                    gameID, pCs, wCs, false, 0, betBoardS, betBoardD, betBoardT,
                    "LN", 1, "drawTime", "ticketTime",
                    false, 0);
                gameSummary.Add(gm);
            }
        }

        PopulateGameHistory(gameSummary);
    }
    
    /// <summary>
    /// Recomputes every header total from the given list, skipping cancelled entries. It writes the
    /// totals to the Text fields and re-enables the report button. The end point subtracts claimed
    /// wins only.
    /// </summary>
    private void PopulateGameHistory(List<GameSummaryC> gameHistoryList)
    {
        playTotal = 0;
        wonTotal = 0;
        endPTotal = 0;
        commiTotal = 0;
        totalClaim = 0;
        totalUnclaim = 0;
        totalNtp = 0;
        totalNtpPer = 0;
        GameController gc = GameController.Instance;
        foreach (GameSummaryC item in gameHistoryList)
        {
            if (item.cancelled) continue;
            playTotal = playTotal + item.playedChips;
            wonTotal = wonTotal + item.winChips;
            commiTotal = commiTotal + item.stockzPoint;
            if (item.claimed)
            {
                totalClaim = totalClaim + item.winChips;
            }
            else
            {
                totalUnclaim = totalUnclaim + item.winChips;
            }
        }

        // Example: 1000 played, 300 claimed and 50 commission give end point 700, NTP 650 and NTP
        // percent 65. With nothing played the percent is 0 instead of a division by zero.
        endPTotal = playTotal - totalClaim;
        totalNtp = endPTotal - commiTotal;
        totalNtpPer = playTotal != 0 ? totalNtp * 100 / playTotal : 0;
        userName.text = gc.userName;
        bet.text = playTotal.ToString("F");
        win.text = wonTotal.ToString("F");
        endPoint.text = endPTotal.ToString("F");
        commi.text = commiTotal.ToString("F");
        claim.text = totalClaim.ToString("F");
        // The unclaimed total is wrapped in a blue rich-text tag only when the list has entries.
        if (gameHistoryList.Count > 0)
        {
            unclaim.text = "<color=blue>"+totalUnclaim.ToString("F")+"</color>";
        }
        else
        {
            unclaim.text =totalUnclaim.ToString("F");
        }
        ntp.text = totalNtp.ToString("F");
        ntpPer.text = totalNtpPer.ToString("F");
        UIManager.Instance.infoPanel.GetComponent<InfoPanel>().ReportBtn.interactable = true;
    }
    
    /// <summary>
    /// Uses the two calendars' date strings for the range instead of today, after hiding each
    /// calendar's first child. Unlike OnReportPressed, it neither disables the report button nor
    /// clears gameSummary itself; loadData clears the list once a response arrives.
    /// </summary>
    public void OnViewReultPresed()
    {
        fromCalendar.transform.GetChild(0).gameObject.SetActive(false);
        toCalendar.transform.GetChild(0).gameObject.SetActive(false);
        string dateB = fromCalendar.date;
        string dateC = toCalendar.date;
        string url = "http://203.0.113.1:8088/arcadehub/gameHistoryREST/playerGames?username="
                     + GameController.Instance.userName + "&fromDate=" + dateB + "&toDate=" + dateC;
        if (UIManager.Instance.gameType == UIManager.GameType.LC12)
            url = baseURLLC12 + "gameHistoryREST/playerGames?username=" + GameController.Instance.userName + "&fromDate=" + dateB + "&toDate=" + dateC;
        WWW playerGames = new WWW(SFSConnect.ServerAddress(url));
        StartCoroutine(loadData(playerGames));
    }

    /// <summary>
    /// Builds a plain-text sale report from the totals of the last PopulateGameHistory run and
    /// passes it to the print job. The totals use default double formatting here, not the F format
    /// used on screen.
    /// </summary>
    public void PrintReport()
    {
        dateF = fromCalendar.dateM;
        dateT = toCalendar.dateM;
        reportData = "      RETAILER SALE REPORT" + "\n" +
                     "Retailer Name : " + GameController.Instance.userName + "\n" +
                     "From Date : " + dateF + "\n" +
                     "To Date : " + dateT + "\n" +
                     "Sale Point : " + playTotal + "\n" +
                     "Win Point : " + wonTotal + "\n" +
                     "Claim Point : " + totalClaim + "\n" +
                     "Commi Point : " + commiTotal + "\n" +
                     "NTP Point : " + totalNtp + "\n"
            ;
        UIManager.Instance.printJob.CreateReportData("              For Amusement Only" + "\n"
                                                     + "\t   FUN ARCADE" + "\n" + reportData);
    }

    /// <summary>
    /// Sorts the list in place by numeric seat value with a bubble sort and returns the same list.
    /// Each pass moves the largest remaining seat to the end. Equal values are never swapped, so
    /// their order is kept. For example, seats 3, 1, 2 become 1, 2, 3.
    /// </summary>
    public List<Bets> Sort(List<Bets> a)
    {
        for (int i = 1; i <= a.Count; i++)
        {
            for (int j = 0; j < a.Count - i; j++)
            {
                if (ParseStrin(a[j].seatNo) > ParseStrin(a[j + 1].seatNo))
                {
                    Bets temp = a[j];
                    a[j] = a[j + 1];
                    a[j + 1] = temp;
                }
            }
        }

        return a;
    }

    /// <summary>
    /// Returns the seat as an integer. It returns 0 when the seat is null or not a number, because
    /// TryParse sets the output to 0 on failure, so such seats sort first.
    /// </summary>
    int ParseStrin(string data)
    {
        int num;
        Int32.TryParse(data, out num);
        return num;
    }
}
