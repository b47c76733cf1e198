/*
 * Drives the main menu screen. On Start it fills localized labels from DataManager's text table,
 * formats the saved game's date from a day count, and switches buttons for owned purchases and
 * hard mode. It also picks a news line from start-boost entries whose date range covers today.
 * Button handlers route to AndroidManager for sharing and purchases, to ServerManager for
 * achievements and leaderboards, and to Social for score reports. getDate and getYear turn a day
 * count into a calendar date or year through the shared m_Days table, and popups are built from
 * prefabs on first use and reused afterwards.
 */
using UnityEngine;
using System;

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for the instance property, filled lazily on first access.
    /// </summary>
    private static MainManager _instance;

    public UILabel m_Label_Nickname;
    public UILabel m_Label_Title;
    public UILabel m_Label_Load;
    public UILabel m_Label_New;
    public UILabel m_Label_Hard;
    public UILabel m_Label_Alliance;
    public UILabel m_Label_News;


    public Popup m_Exit_Popup;
    public NewGamePopup m_New_Game_Popup;
    public InputPopup m_Input_Popup;
    public GameObject m_OptionPopup;

    public UIButton m_AutoButton;
    public UIButton m_SpeedButton;

    public IABPopup m_IABPopup;

    public GameObject m_NewGamePopup;
    public GameObject m_InputPopup;
    public GameObject m_ExitPopup;

    public bool m_isExitPopupOpen;

    public GameObject m_AutoButtonOn;
    public GameObject m_AutoButtonLock;

    public GameObject m_GooglePlus;

    public bool TRUE = true;
    public bool FALSE = false;

    /// <summary>
    /// Month lengths starting with January; getDate rewrites the February entry to 28 or 29 on
    /// every pass, so this array is shared state between calls.
    /// </summary>
    private int[] m_Days = new int[12]{31,28,31,30,31,30,31,31,30,31,30,31};

    public StartBoostPopup m_StartBoostPopup;

    public static MainManager instance
    {
        get
        {
            // Unity's overloaded bool check also treats a destroyed component as missing, so a
            // lost instance is searched for again; if the scene has none, a new object is built
            // with the database components attached.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(MainManager)) as MainManager;

                if (!_instance)
                {
                    _instance = new GameObject("MainManager", typeof (MainManager)).GetComponent<MainManager>();
                    _instance.gameObject.AddComponent<dbAccess>();
                    _instance.gameObject.AddComponent<DBManager>();
                }
            }

            return _instance;
        }
    }

    void Start()
    {
        Debug.Log("Unity System Language is " + DataManager.instance.m_SystemLanguage);

        if (m_Label_Title != null)
        {
            // The label's design-time text is used as a key into the text table and is replaced by
            // the value found there.
            m_Label_Title.text = DataManager.instance.m_GameDataList[m_Label_Title.text];
        }

        if (m_Label_New != null)
        {
            m_Label_New.text = DataManager.instance.m_GameDataList[m_Label_New.text];

            // When the translated text equals this Korean label, it is swapped for a start caption
            // in Korean or English, chosen by system language.
            if (m_Label_New.text.Equals("새 게임"))
            {
                if (DataManager.instance.m_SystemLanguage.Equals("Korean"))
                    m_Label_New.text = "2020.01.01 - 새로운시작";
                else
                    m_Label_New.text = "2020.01.01 - New Start";
            }
        }

        Debug.Log("Unity MainScene Start NewGame Setting");

        if (m_Label_Load != null)
        {
            // A non-empty alliance name means a saved game exists; without one the load button is
            // hidden.
            if (DataManager.instance.m_AllianceName.Length > 0)
            {
                string date = getDate(int.Parse(DataManager.instance.m_EarthStatus[0]));
                // The localized string takes the formatted date as {0} and the alliance name as
                // {1}.
                m_Label_Load.text = string.Format(DataManager.instance.m_GameDataList[m_Label_Load.text], date, DataManager.instance.m_AllianceName);

                if (DataManager.instance.m_isHardMode)
                {
                    m_Label_Load.text += "(H)";
                }
            }
            else
            {
                m_Label_Load.gameObject.SetActive(false);
            }
        }

        if (DataManager.instance.m_isSpeedBooster)
        {
            if (Application.loadedLevel.Equals(Defines.MAIN_SCENE))
            {
                    m_SpeedButton.normalSprite = "icon_speed_4";
            }
        }

        Debug.Log("Unity MainScene Start set Speed Booster");

        if (DataManager.instance.m_isAutoResearch)
        {
            if (Application.loadedLevel.Equals(Defines.MAIN_SCENE))
            {
                // These objects are reached through the singleton rather than through this
                // component's own fields.
                instance.m_AutoButtonLock.SetActive(false);
                instance.m_AutoButtonOn.SetActive(true);
            }
        }

        Debug.Log("Unity MainScene Start set Auto Research");


        if (DataManager.instance.m_NickName.Length > 0)
        {
            m_GooglePlus.SetActive(true);
        }

        Debug.Log("Unity MainScene Start Signin Google Plus");

        AndroidManager.Instance.CreateBindService();

        Debug.Log("Unity MainScene Start Bind Service");

        // m_EarthStatus[0] is the same day count that getDate formats for the load label above.
        int startYear = int.Parse(DataManager.instance.m_EarthStatus[0]);

        // Hard mode unlocks once the saved year reaches 2022; setting the flag keeps the
        // achievement from being sent again on later starts.
        if (!DataManager.instance.m_isHardModeOpen && getYear(startYear) >= 2022)
        {
            ServerManager.instance.AchieveUpdate("ACHIEVEMENT_ID_HARD_MODE");
            DataManager.instance.m_isHardModeOpen = true;
        }

        if (m_Label_Hard != null)
        {
            if (DataManager.instance.m_isHardModeOpen)
            {
                m_Label_Hard.gameObject.SetActive(true);
                if (DataManager.instance.m_GameDataList.ContainsKey(m_Label_Hard.text))
                {
                    Debug.Log("Unity MainScene Start HNEWGAME is contain");
                    m_Label_Hard.text = string.Format(DataManager.instance.m_GameDataList[m_Label_Hard.text]);
                }
            }
            else
            {
                m_Label_Hard.gameObject.SetActive(false);
            }
        }
        Debug.Log("Unity MainScene Start Hardmode is " + DataManager.instance.m_isHardModeOpen);


        // An eight-entry list is read as one node whose fields are indexed directly, so the loop
        // runs once; any other count is treated as a list of nodes.
        int nodeCount = DataManager.instance.m_StartBoostList.Count == 8 ? 1 : DataManager.instance.m_StartBoostList.Count;

        Debug.Log("Unity MainScene Start StartBoost = "+ DataManager.instance.m_StartBoostList[0].Value);
        Debug.Log("Unity MainScene Start StartBoost = " + DataManager.instance.m_StartBoostList[1].Value);
        Debug.Log("Unity MainScene Start StartBoost = "+ DataManager.instance.m_StartBoostList[2].Value);
        Debug.Log("Unity MainScene Start StartBoost = " + DataManager.instance.m_StartBoostList[3].Value);
        Debug.Log("Unity MainScene Start StartBoost = " + DataManager.instance.m_StartBoostList[4].Value);
        Debug.Log("Unity MainScene Start StartBoost = " + DataManager.instance.m_StartBoostList[5].Value);
        Debug.Log("Unity MainScene Start StartBoost = " + DataManager.instance.m_StartBoostList[6].Value);

        for (int i = 0; i < nodeCount; ++i)
        {
            SimpleJSON.JSONNode node = DataManager.instance.m_StartBoostList.Count == 8 ? DataManager.instance.m_StartBoostList : DataManager.instance.m_StartBoostList[i];
            Debug.Log("Unity MainScene Start START_DATE = " + node[6].Value);
            int startDate = node[6].AsInt;
            int endDate = node[7].AsInt;

            // Builds the year, the two-digit month and the two-digit day into one integer, so
            // plain integer comparison with fields 6 and 7 orders dates correctly.
            int nowDate = int.Parse(string.Format("{0}{1:00}{2:00}",DateTime.Now.Year,DateTime.Now.Month, DateTime.Now.Day));

            // Each node in range overwrites the label, so the last matching node wins; if none
            // match, the label keeps its current text.
            if (nowDate >= startDate && nowDate <= endDate)
            {
                m_Label_News.text = node[0].Value;    
            }
        }

    }

    /// <summary>
    /// Estimates the year by removing one leap day per four years. For 738000, the first pass gives
    /// 2021 and 505 leap days, then 737495 / 365 = 2020.
    /// </summary>
    public int getYear(int date)
    {
        int year = date / 365;
        int leap = year / 4;
        year = (date - leap) / 365;

        return year;
    }


    /// <summary>
    /// Turns a day count into a yyyy.MM.dd string. For 738000, the leap count is 505, the year is
    /// 2020 and dayYear is 195. Subtracting 31, 29, 31, 30, 31 and 30 leaves 13 in month 7, giving
    /// 2020.07.13.
    /// </summary>
    public string getDate(int date)
    {
        int year = date / 365;
        int leap = year / 4;
        // The extra 1 shifts the count to a 1-based day of year, so dayYear runs from 1 to 365.
        year = (date - leap - 1) / 365;
        int dayYear = (date - leap - 1) % 365 + 1;

        int month = 1;
        int i = 0;
        while(dayYear > 0)
        {
            // Every fourth year is treated as a leap year, with no century exception.
            if ((year % 4) == 0)
            {
                m_Days[1] = 29;
            }
            else
            {
                m_Days[1] = 28;
            }
    
            // A month is subtracted only while days remain beyond it, so the last day of a month
            // stays in that month instead of rolling over to day 0.
            if (dayYear - m_Days[i] > 0)
            {
                dayYear -= m_Days[i];
                month ++;
            }
            else
            {
                break;
            }
            
            i++;
        }

        return string.Format("{0:0000}.{1:00}.{2:00}", year, month, dayYear);
    }

    void Update()
    {

    }

    void Awake()
    {
        
    }

    public void onShare()
    {
        AndroidManager.Instance.Share(true);
        ServerManager.instance.AchieveShare(1);
    }

    public void onAchieve()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Achievement");
        ServerManager.instance.OpenAchieve();
    }

    public void onLeader()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("LeaderBoard");

        // In the game scene the three scores are reported in sequence. Each report waits for the
        // previous one to succeed, and the leaderboard opens only after all three succeed. In
        // other scenes it opens directly.
        if (Application.loadedLevel.Equals(Defines.GAME_SCENE))
        {
            Social.ReportScore(GameManager.instance.m_Earth.PassDate(), "LEADERBOARD_ID_DAYS", success1=>{
                if (success1)
                {
                    Social.ReportScore((long)GameManager.instance.m_Earth.m_MaximumMoney, "LEADERBOARD_ID_MONEY", success2 =>
                    {
                        if (success2)
                        {
                            Social.ReportScore(GameManager.instance.m_Earth.m_MaximumPopulation, "LEADERBOARD_ID_POPULATION", success3 =>
                            {
                                if (success3)
                                {
                                    ServerManager.instance.OpenLeader();
                                }
                            });
                        }
                    });
                }
            });
        }
        else
        {
            ServerManager.instance.OpenLeader();
        }
    }

    public void onOption()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Option");
        m_OptionPopup.SetActive(true);
    }

    public void onSpeed()
    {
        // On Android an unowned booster opens the purchase popup; on other platforms the setting
        // is applied without a purchase.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!DataManager.instance.m_isSpeedBooster)
            {
                m_IABPopup.gameObject.SetActive(true);

                string mTitle = DataManager.instance.m_GameDataList["SPEEDTITLE"];
                string mText = DataManager.instance.m_GameDataList["SPEED"];

                // Type 1 here and type 0 in onAuto come back through onIABBuy, which maps them to
                // the speed and auto-research item ids.
                m_IABPopup.setPopup(mTitle, mText, 1);
            }
        }
        else
        { 
            DataManager.instance.SpeedSetting();
        }
       
    }

    public void onAuto()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!DataManager.instance.m_isAutoResearch)
            {
                m_IABPopup.gameObject.SetActive(true);

                string mTitle = DataManager.instance.m_GameDataList["AUTOCOLLECTTITLE"];
                string mText = DataManager.instance.m_GameDataList["AUTOCOLLECT"];

                m_IABPopup.setPopup(mTitle, mText, 0);
            }
        }
        else
        {
            DataManager.instance.AutoSetting();
        }
    }

    public void onIABBuy(int type)
    {
        m_IABPopup.gameObject.SetActive(false);

        // Only types 0 and 1 start a purchase; any other value just closes the popup.
        if (type == 0)
        {
            AndroidManager.Instance.BuyItem("se_autoresearch");
        }
        else if (type == 1)
        {
            AndroidManager.Instance.BuyItem("se_speedbooster");
        }
    }

    public void onIABClose()
    {
        m_IABPopup.gameObject.SetActive(false);
    }

    public void onNewGame(bool isHardMode)
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("NewGame");
        AudioManager.Instance.PlayOneShot("es_ui_click");


        // The popup is instantiated once under the UI Root and reused on later calls by
        // reactivating it.
        if (m_New_Game_Popup == null)
        {
            GameObject tmpPopup = Instantiate(m_NewGamePopup) as GameObject;
            tmpPopup.transform.parent =  GameObject.Find("UI Root").transform;
            // Assigning transform.parent keeps the world transform, so the local position and
            // scale are reset to sit the popup at the root's origin at normal size.
            tmpPopup.transform.localPosition = Vector3.zero;
            tmpPopup.transform.localScale = Vector3.one;
            m_New_Game_Popup = tmpPopup.GetComponent<NewGamePopup>();
        }
        else
        {
            m_New_Game_Popup.gameObject.SetActive(true);                
        }
        // The mode flag is stored whether the popup was just created or reused.
        DataManager.instance.m_isHardMode = isHardMode;
    }

    public void onInputPopup()
    {
        if (m_Input_Popup == null)
        {
            GameObject tmpPopup = Instantiate(m_InputPopup) as GameObject;
            tmpPopup.transform.parent = GameObject.Find("UI Root").transform;
            tmpPopup.transform.localPosition = Vector3.zero;
            tmpPopup.transform.localScale = Vector3.one;
            m_Input_Popup = tmpPopup.GetComponent<InputPopup>();
        }
        else
        {
            m_Input_Popup.gameObject.SetActive(true);
        }
    }


    public void onLoadGame()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("LoadGame");
        DataManager.instance.onLoadGame();
    }
    
    

    public void onCommunity()
    {
        Application.OpenURL("https://game.nanoo.so/SaveEarth");
    }

    public void onNews()
    {
        // The news label has text only when a start-boost entry matched today in Start, so the
        // popup opens only in that case.
        if(m_Label_News.text.Length >0)
        {
            m_StartBoostPopup.gameObject.SetActive(true);
            m_StartBoostPopup.setNode(DataManager.instance.m_StartBoostList);
        }
    }
}
