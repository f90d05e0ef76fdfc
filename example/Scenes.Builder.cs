// The shared builder of the scenes: named objects with the components, references and handlers that a scene's
// Inspector would set, and the blank stand-ins for the references a scene leaves unassigned. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject Child(GameObject parent, string name, bool active = true)
        {
            GameObject go = new GameObject(name);
            // Passing false keeps the local position, so the child sits at the parent's origin
            // rather than keeping its world position.
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        static Text Label(GameObject parent, string name, string text)
        {
            Text label = Child(parent, name).AddComponent<Text>();
            label.text = text;
            return label;
        }

        // Labels named name0, name1, ... (a bare number would be taken for a seat by GameObject.Find).
        static Text[] Labels(GameObject parent, string name, int count)
        {
            Text[] labels = new Text[count];
            for (int i = 0; i < count; i++)
            {
                labels[i] = Label(parent, name + i, "");
            }
            return labels;
        }

        static InputField Field(GameObject parent, string name, float y)
        {
            InputField field = Child(parent, name).AddComponent<InputField>();
            field.transform.localPosition = new Vector3(0, y);
            return field;
        }

        static Button Btn(GameObject parent, string name, string label, UnityAction onClick)
        {
            GameObject go = Child(parent, name);
            // The image gives the button a graphic to draw and to take raycasts. Its label is the
            // child "Text".
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            Label(go, "Text", label);
            // A null handler leaves onClick empty, for buttons whose listener the screen adds.
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        // Buttons under one parent, each named and labelled by its label (their handlers come from the screen).
        static Button[] Btns(GameObject parent, params string[] labels)
        {
            return Array.ConvertAll(labels, label => Btn(parent, label, label, null));
        }

        static Image Img(GameObject parent, string name, bool active = true)
        {
            return Child(parent, name, active).AddComponent<Image>();
        }

        static Animator Anim(GameObject parent, string name)
        {
            return Child(parent, name).AddComponent<Animator>();
        }

        static GameObject Particles(GameObject parent, string name, bool active = true)
        {
            GameObject go = Child(parent, name, active);
            go.AddComponent<ParticleSystem>();
            return go;
        }

        static Sprite[] Sprites(string name, int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                sprites[i] = new Sprite { name = name + i };
            }
            return sprites;
        }

        static AlertDialog Alert(GameObject parent, string name, string message)
        {
            AlertDialog alert = Child(parent, name, false).AddComponent<AlertDialog>();
            alert.messageTxt = Label(alert.gameObject, "Message", message);
            // The lambda reads alert when clicked, by which time it has been assigned.
            alert.closeButton = Btn(alert.gameObject, "CloseButton", "OK", () => alert.OnClose());
            return alert;
        }

        static GameObject Loader(GameObject parent, string name)
        {
            GameObject go = Child(parent, name);
            go.AddComponent<GenericLoader>().slider = Child(go, "Slider").AddComponent<Slider>();
            Label(go, "Text", "Loading...");
            return go;
        }

        // The root of a game scene as AssetLoader hands it on (the scene's first root object, named after the scene,
        // inactive until UIManager has run the screen's Init), beside the scene's canvas, which holds the prefabs
        // (inactive, as assets are) and takes the screen back when UIManager unloads the scene.
        static GameObject GameRoot(string scene, out GameObject prefabs)
        {
            GameObject game = new GameObject(scene);
            game.AddComponent<RectTransform>();
            game.SetActive(false);
            GameObject canvas = new GameObject("GameCanvas");
            canvas.AddComponent<Canvas>();
            // Objects under an inactive holder run no Awake or Start while they stay there.
            prefabs = Child(canvas, "Prefabs", false);
            return game;
        }

        // A chip per value, each a button whose HoverButton selects it.
        static GameObject[] Chips(GameObject parent, params int[] values)
        {
            GameObject chips = Child(parent, "Chips");
            return Array.ConvertAll(values, value =>
            {
                GameObject chip = Btn(chips, "Chip" + value, value.ToString(), null).gameObject;
                // The order follows values, so element 0 holds the first value.
                chip.AddComponent<HoverButton>().chips = value;
                return chip;
            });
        }

        // A seat prefab of TC, DC and STW: an image with UISetup, child 0 its number.
        static GameObject SeatPrefab(GameObject prefabs, string name)
        {
            GameObject seat = Img(prefabs, name).gameObject;
            seat.AddComponent<UISetup>();
            // The number label is the seat's only child, hence child 0.
            Label(seat, "Text", "").gameObject.AddComponent<Outline>();
            return seat;
        }

        // A win popup prefab: the texts that Game, GameDC and GroupBtnScript fill by name.
        static GameObject InfoPrefab(GameObject prefabs, string name, params string[] texts)
        {
            GameObject info = Img(prefabs, name).gameObject;
            foreach (string text in texts)
            {
                Label(info, text, "");
            }
            return info;
        }

        // A wheel's rings, each a SpinWheelnew of ten numbers.
        static GameObject Rings(GameObject parent, params string[] rings)
        {
            GameObject go = Child(parent, "Wheel");
            foreach (string ring in rings)
            {
                Ring(go, ring, 10);
            }
            return go;
        }

        // A wheel ring of its pockets, number n at pocket n, turning about five seconds.
        static SpinWheelnew Ring(GameObject parent, string name, int pockets)
        {
            SpinWheelnew ring = Img(parent, name).gameObject.AddComponent<SpinWheelnew>();
            // Both run 0..pockets-1, so with 10 pockets pocket 7 holds the number 7.
            ring.prize = Enumerable.Range(0, pockets).ToList();
            ring.gameItemNumber = Enumerable.Range(0, pockets).ToArray();
            // The curve reaches 0.9 at 0.6 and only creeps to 1 after that, easing out at the end.
            ring.animationCurves = new List<AnimationCurve> { new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.6f, 0.9f), new Keyframe(1, 1)) };
            ring.randomTime = 3;
            ring.secondsPerTurn = 1.5f;
            return ring;
        }

        // The wheel of TC and DC: the rings and its centre, whose animator plays the round and whose child 0 is the
        // power spin's glow.
        static Wheel WheelOf(GameObject parent, GameObject prefabs, params string[] rings)
        {
            GameObject go = Rings(parent, rings);
            Wheel wheel = go.AddComponent<Wheel>();
            wheel.centerWheel = Anim(go, "CenterWheel").gameObject;
            wheel.centerWheel.AddComponent<InnerWheel>();
            // Anim adds no children, so Glow becomes the centre's child 0.
            Img(wheel.centerWheel, "Glow");
            wheel.coinPSPrefab = Particles(prefabs, "CoinPS");
            wheel.powerSpinImg = Img(go, "PowerSpin");
            wheel.powerValSprite = Sprites("PowerVal", 5);
            return wheel;
        }

        // The wheel of STW1 and STW2: one ring, its centre's animator, the coins and the power spin's image.
        static WheelSTW WheelSTWOf(GameObject parent, GameObject prefabs)
        {
            WheelSTW wheel = Rings(parent, "innerWheel").AddComponent<WheelSTW>();
            wheel.centerWheel = Anim(wheel.gameObject, "CenterWheel").gameObject;
            wheel.coinPSPrefab = Particles(prefabs, "CoinPS");
            wheel.powerSpinImg = Img(wheel.gameObject, "PowerSpin", false);
            wheel.powerValSprite = Sprites("PowerVal", 5);
            return wheel;
        }

        // The seats of STW1 and STW2: "0".."9" under "BetContainer" (where the scripts look them up), each with its number.
        static GameObject BetContainer(GameObject root)
        {
            GameObject seats = Child(root, "BetContainer");
            for (int n = 0; n < 10; n++)
            {
                GameObject seat = Img(seats, n.ToString()).gameObject;
                seat.AddComponent<UISetup>();
                Label(seat, "Text", n.ToString());
            }
            return seats;
        }

        // The win dialog prefab of JJ and STW: the texts that WinDialog fills.
        static GameObject WinDialogOf(GameObject prefabs)
        {
            GameObject go = Child(prefabs, "WinDialog");
            WinDialog dialog = go.AddComponent<WinDialog>();
            dialog.winTxt = Label(go, "WinTxt", "");
            dialog.winSingleTxt = Label(go, "WinSingleTxt", "");
            dialog.winDoubleTxt = Label(go, "WinDoubleTxt", "");
            dialog.winTripleTxt = Label(go, "WinTripleTxt", "");
            return go;
        }

        // The result highlight of TC, DC and STW: outer, mid and inner each with its number as child 0, and the frame.
        static Highlight HighlightOf(GameObject parent)
        {
            Highlight highlight = Child(parent, "Highlight").AddComponent<Highlight>();
            // The array order matches the assignments below: outer, mid, inner.
            GameObject[] rings = Array.ConvertAll(new[] { "OuterHighlight", "MidHighlight", "InnerHighlight" }, name =>
            {
                GameObject ring = Child(highlight.gameObject, name);
                Label(ring, "Text", "");
                return ring;
            });
            highlight.outerHighlight = rings[0];
            highlight.midHighlight = rings[1];
            highlight.innerHighlight = rings[2];
            highlight.frame = Anim(highlight.gameObject, "Frame").gameObject;
            return highlight;
        }

        // The info panel of a game screen, as each game's prefab holds it: the tabs (rules, pay check, history with its
        // bet details, results, and the report with its Report component), their lists, calendars and buttons wired to
        // the public methods, and the row prefabs (inactive holder) with the children the scripts fill by name or index.
        static InfoPanel InfoPanelOf(GameObject root)
        {
            GameObject go = Child(root, "InfoPanel");
            InfoPanel info = go.AddComponent<InfoPanel>();
            Btn(go, "CloseButton", "CLOSE", info.OnCloseInfoDialog);
            info.rulesBtn = Btn(go, "RulesBtn", "RULES", info.OnRulesPressed);
            info.payBtn = Btn(go, "PayCheckBtn", "PAY CHECK", info.OnPayCheckPressed);
            // Wrapped in a lambda, as OnHistoryPressed is also called with an argument below.
            info.historyBtn = Btn(go, "HistoryBtn", "HISTORY", () => info.OnHistoryPressed());
            info.ResultBtn = Btn(go, "ResultBtn", "RESULT", info.OnResultPressed);
            info.ReportBtn = Btn(go, "ReportBtn", "REPORT", info.OnReportPressed);

            GameObject prefabs = Child(go, "Prefabs", false);
            info.paySlipSlotPrefab = InfoPrefab(prefabs, "PaySlipSlot", "NumberTxt", "BetTxt", "PrizeTxt");
            info.gameHistoryPrefab = TicketRow(prefabs, "GameHistoryRow");
            GameHistoryItem select = info.gameHistoryPrefab.AddComponent<GameHistoryItem>();
            info.gameHistoryPrefab.AddComponent<Button>().onClick.AddListener(select.selectButton);
            info.resultPrefab = InfoPrefab(prefabs, "ResultRow", "Time", "Result");
            Img(info.resultPrefab.transform.Find("Result").gameObject, "Icon");
            Label(info.resultPrefab.transform.Find("Result").gameObject, "Text", "");
            // child 0 is the kind and seat (TC, DC, STW) or the card or symbol image (JJ, LC12), then chips and prize
            info.BetDetailsItem = InfoPrefab(prefabs, "BetDetailsItem", "Chips", "Prize", "Prize2");
            // GameJJ_PS and GameLC12 get an image seat, the other games a label.
            Component seat = root.name == "GameJJ_PS" || root.name == "GameLC12" ? Img(info.BetDetailsItem, "Seat") : Label(info.BetDetailsItem, "Seat", "");
            // Moving the seat first makes it child 0, which puts Chips, Prize and Prize2 at 1, 2
            // and 3.
            seat.transform.SetAsFirstSibling();

            info.rulesTab = Child(go, "RulesTab");
            Label(info.rulesTab, "Text", "RULES");
            info.payCheckTab = Child(go, "PayCheckTab");
            info.singlePaySlipCont = List(info.payCheckTab, "Singles");
            info.doublePaySlipCont = List(info.payCheckTab, "Doubles");
            info.triplePaySlipCont = List(info.payCheckTab, "Triples");

            GameObject history = info.historyTab = Child(go, "HistoryTab");
            info.fromCalendar = CalendarOf(history, "FromDate");
            info.toCalendar = CalendarOf(history, "ToDate");
            Btn(history, "ViewBtn", "VIEW", () => info.viewResultPressed(true));
            info.allHistory = ToggleOf(history, "AllHistory", "ALL", false);
            // The new value is not passed on: AllHistory and OnHistoryPressed(true) run on every
            // change, on or off.
            info.allHistory.onValueChanged.AddListener(on => { info.AllHistory(); info.OnHistoryPressed(true); });
            info.claimPrintT = ToggleOf(history, "ClaimPrint", "PRINT ON CLAIM", true);
            info.claimPrintT.onValueChanged.AddListener(on => info.ClaimPrint());
            info.cancelPrintT = ToggleOf(history, "CancelPrint", "PRINT ON CANCEL", true);
            info.cancelPrintT.onValueChanged.AddListener(on => info.CancelPrint());
            info.gameHistoryCont = List(history, "GameHistory");
            info.playTotalT = Label(history, "PlayTotal", "");
            info.wonTotalT = Label(history, "WonTotal", "");
            info.endPTotalT = Label(history, "EndPTotal", "");
            info.commTotalTxt = Label(history, "CommTotal", "");
            info.claimButtonGH = Btn(history, "ClaimBtn", "CLAIM", info.ClaimTicket);
            info.allClaimButtonGH = Btn(history, "ClaimAllBtn", "CLAIM ALL", info.AllClaimTicket);
            info.cancelButtonGH = Btn(history, "CancelBtn", "CANCEL", info.DeleteTicket);
            Btn(history, "ReprintBtn", "REPRINT", info.PrintTicket);
            info.detailsButtonGH = Btn(history, "DetailsBtn", "DETAILS", info.DetailsPressed);
            info.gameHistoryLoadingPanel = Child(history, "Loading", false);
            Label(info.gameHistoryLoadingPanel, "Text", "Loading...");
            info.betDetailsTab = Child(history, "BetDetails", false);
            info.betDetailsCont = List(info.betDetailsTab, "Bets");
            Btn(info.betDetailsTab, "CloseBtn", "CLOSE", info.betDetailsTab.AddComponent<Popup>().OnClose);

            info.ResultTab = Child(go, "ResultTab");
            info.resultCalendar = CalendarOf(info.ResultTab, "Date");
            Btn(info.ResultTab, "ViewBtn", "VIEW", () => info.viewResultPressed(false));
            info.resultCont = List(info.ResultTab, "Results");
            info.resultLoadingPanel = Child(info.ResultTab, "Loading", false);
            Label(info.resultLoadingPanel, "Text", "Loading...");

            info.reportTab = Child(go, "ReportTab");
            Report report = info.reportTab.AddComponent<Report>();
            report.fromCalendar = CalendarOf(info.reportTab, "FromDate");
            report.toCalendar = CalendarOf(info.reportTab, "ToDate");
            Btn(info.reportTab, "ViewBtn", "VIEW", report.OnViewReultPresed);
            report.date = Label(info.reportTab, "Date", "");
            report.userName = Label(info.reportTab, "RetailerTxt", "");
            report.bet = Label(info.reportTab, "SaleTxt", "");
            report.win = Label(info.reportTab, "WinPointTxt", "");
            report.endPoint = Label(info.reportTab, "EndPointTxt", "");
            report.commi = Label(info.reportTab, "CommiTxt", "");
            report.claim = Label(info.reportTab, "ClaimPointTxt", "");
            // The button has no Text of its own, so this finds its "Text" label child; the true
            // flag searches inactive children as well.
            report.unclaim = Btn(info.reportTab, "UnclaimBtn", "", report.OnUnclaimedClicked).GetComponentInChildren<Text>(true);
            report.ntp = Label(info.reportTab, "NtpTxt", "");
            report.ntpPer = Label(info.reportTab, "NtpPerTxt", "");
            Btn(info.reportTab, "PrintReportBtn", "PRINT", report.PrintReport);
            report.reportHistoryPrefab = TicketRow(prefabs, "ReportRow");
            report.reportHistoryTab = Child(info.reportTab, "Unclaimed");
            // List places Viewport at child 0 of the list and Content at child 0 of Viewport, so
            // this reaches Content.
            report.reportHistoryContent = List(report.reportHistoryTab, "Tickets").transform.GetChild(0).GetChild(0);
            Btn(report.reportHistoryTab, "CloseBtn", "CLOSE", report.reportHistoryTab.AddComponent<Popup>().OnClose);
            return info;
        }

        // A scrolled list: the container, its viewport and the content that holds the rows.
        static GameObject List(GameObject parent, string name)
        {
            GameObject list = Child(parent, name);
            Child(Child(list, "Viewport"), "Content").AddComponent<RectTransform>();
            return list;
        }

        static Toggle ToggleOf(GameObject parent, string name, string label, bool on)
        {
            Toggle toggle = Child(parent, name).AddComponent<Toggle>();
            // isOn is set before any caller adds a listener, so the initial value fires no
            // handler.
            toggle.isOn = on;
            Label(toggle.gameObject, "Label", label);
            return toggle;
        }

        // A ticket row of the history and the report: its texts, the result with the image and texts of JJ and LC12.
        static GameObject TicketRow(GameObject prefabs, string name)
        {
            GameObject row = InfoPrefab(prefabs, name, "TicketID", "BetTxt", "GameIdTxt", "WonTxt", "EndPTxt", "CommTxt", "ClaimTxt", "ResultTxt", "DrawTimeTxt", "TicketTimeTxt");
            GameObject result = row.transform.Find("ResultTxt").gameObject;
            Img(result, "Icon");
            // After Icon these are Text0 and Text1, at children 1 and 2 of the result.
            Labels(result, "Text", 2);
            return row;
        }

        // A date picker: child 0 the calendar (year and month with their arrows, the day cells cloned from Item1),
        // and the date button whose label shows the picked day.
        static CalendarController CalendarOf(GameObject parent, string name)
        {
            GameObject go = Child(parent, name);
            CalendarController calendar = go.AddComponent<CalendarController>();
            GameObject panel = calendar._calendarPanel = Child(go, "Calendar");
            Btn(panel, "YearPrev", "<<", calendar.YearPrev);
            calendar._yearNumText = Label(panel, "Year", "");
            Btn(panel, "YearNext", ">>", calendar.YearNext);
            Btn(panel, "MonthPrev", "<", calendar.MonthPrev);
            calendar._monthNumText = Label(panel, "Month", "");
            Btn(panel, "MonthNext", ">", calendar.MonthNext);
            Button day = Btn(Child(panel, "Days"), "Item1", "", null);
            day.onClick.AddListener(day.gameObject.AddComponent<CalendarDateItem>().OnDateItemClick);
            calendar._item = day.gameObject;
            Button date = Btn(go, "DateBtn", "", null);
            calendar._currentDate = date.GetComponentInChildren<Text>(true);
            // The lambda reads _currentDate at click time, after it has been set above.
            date.onClick.AddListener(() => calendar.ShowCalendar(calendar._currentDate));
            return calendar;
        }

        // The references the scene leaves unassigned get blank stand-ins: an inactive child object named after the
        // field (with a component of the field's type, a button or toggle with its image), a blank asset, or an empty array.
        static void FillUnassigned(string scene)
        {
            foreach (GameObject root in SceneManager.GetSceneByName(scene).GetRootGameObjects())
            {
                foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    // Only public instance fields are considered; private serialized fields keep
                    // whatever they hold.
                    foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        Type type = field.FieldType;
                        // Value-type fields always box to an object and are skipped, as is any
                        // field holding a reference (a reference check, not Unity's overloaded
                        // ==). Abstract types are skipped because they cannot be added or created.
                        // Null strings and lists match no branch below and stay null.
                        if (field.IsDefined(typeof(HideInInspector)) || field.GetValue(behaviour) is object || type.IsAbstract)
                        {
                            continue;
                        }
                        // Only arrays of Unity objects get an empty array; arrays of any other
                        // element type stay null.
                        if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
                        {
                            field.SetValue(behaviour, Array.CreateInstance(type.GetElementType(), 0));
                        }
                        else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                        {
                            // The blank is named after the field, so two behaviours on one object
                            // with the same field name give same-named siblings.
                            GameObject blank = Child(behaviour.gameObject, field.Name, false);
                            if (typeof(Selectable).IsAssignableFrom(type))
                            {
                                blank.AddComponent<Image>();
                            }
                            // A Transform field takes the blank's own transform, since every
                            // object already has one and a second cannot be added.
                            field.SetValue(behaviour, type == typeof(GameObject) ? blank : type == typeof(Transform) ? blank.transform : blank.AddComponent(type));
                        }
                        else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                        {
                            // Activator needs a public parameterless constructor; a type without
                            // one throws here and stops the fill.
                            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
                            asset.name = field.Name;
                            field.SetValue(behaviour, asset);
                        }
                    }
                }
            }
        }
    }
}
