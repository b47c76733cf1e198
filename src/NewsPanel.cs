/*
 * Queues news events and shows the oldest one in a ticker, with an optional detail popup that
 * pauses the game. setEvent appends an event and displays the queue front at once, unless a game
 * popup is open; in that case the display waits for the next Update. While two or more events
 * wait, the front one is dropped after 5 seconds and the next is shown; when only one is left, it
 * is dropped after 5 seconds and the panel deactivates itself. setClose cuts the current wait
 * short.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewsPanel : MonoBehaviour
{
    private static NewsPanel _instance;

    public UILabel m_Title;
    public News m_News;

    public GameObject m_NewsPopup;
    public UILabel m_PopupTitle;
    public UILabel m_PopupText;
    public UILabel m_PopupEffect;


    /// <summary>
    /// FIFO queue of events; index 0 is always the one displayed.
    /// </summary>
    private List<DataManager.Event> m_Event = new List<DataManager.Event>();

    private float m_CloseTime;
    private float m_ChangeTime;

    public string[] m_Effect_Type;

    private bool m_isPopup;

    /// <summary>
    /// Uses the cached panel, otherwise finds one in the scene, otherwise creates one on a new
    /// object.
    /// </summary>
    public static NewsPanel instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(NewsPanel)) as NewsPanel;
                if (_instance == null)
                {
                    _instance = new GameObject("NewsPanel").AddComponent<NewsPanel>();
                }
            }
            return _instance;
        }
    }

    void Start()
    {
        for(int i = 0; i < m_Effect_Type.Length; i++)
        {
            m_Effect_Type[i] = DataManager.instance.m_GameDataList[m_Effect_Type[i]];
        }
    }

    void OnEnable()
    {
        setTimer();
    }

    // Update is called once per frame
    void Update()
    {
        // Stops only when the game is both paused and showing a popup; a pause alone still lets
        // the timers run.
        if (GameManager.instance.m_isPause && GameManager.instance.m_isPopup)
            return;

        if(m_isPopup)
        {
            setText();
            m_isPopup = false;
            setTitleVisible(true);
        }
        else if(m_Event.Count > 1)
        {
            // With two or more events, the change timer decides when to move to the next event.
            m_ChangeTime += Time.deltaTime;
            if(m_ChangeTime > 5.0f)
            {
                m_Event.RemoveAt(0);
                PopupClose();
                setText();
            }
        }
        else if (m_Event.Count > 0)
        {
            // With one event left, the close timer decides when to hide the panel once it is
            // dropped.
            m_CloseTime += Time.deltaTime;
            if(m_CloseTime > 5.0f)
            {
                m_Event.RemoveAt(0);
                PopupClose();
                PanelClose();
            }
        }
    }

    void setText()
    {
        m_Title.text = m_Event[0].name;
        m_News.gameObject.SetActive(true);
        m_News.setNews(m_Event[0].desc);

        if(m_Event[0].is_goodnews == 1)
            AudioManager.Instance.PlayOneShot("es_event_good");
        else
            AudioManager.Instance.PlayOneShot("es_event_bad");
        setTimer();
    }
    /// <summary>
    /// Resets the timer that the current queue length will use: the change timer for two or more
    /// events, the close timer for one.
    /// </summary>
    void setTimer()
    {
        setTitleVisible(true);

        if (m_Event.Count > 1)
        {
            m_ChangeTime = 0.0f;
        }
        else if (m_Event.Count > 0)
        {
            m_CloseTime = 0.0f;
        }
    }

    public void setEvent(DataManager.Event even)
    {
        m_Event.Add(even);

        // setText always shows the queue front, so an event added behind others only appears once
        // the earlier ones are dropped.
        if(!GameManager.instance.m_isPopup)
            setText();
        else
        {
            m_isPopup = true;
            setTitleVisible(false);
        }
    }

    public void setTitleVisible(bool isVisible)
    {
        m_Title.gameObject.SetActive(isVisible);
    }

    //팝업 띄우고, 게임을 멈춤
    public void OnClick()
    {
        //popup이 떠있으면 못열게 함
        if (GameManager.instance.m_isPopup)
            return;

        AudioManager.Instance.PlayOneShot("es_ui_news");
        
        setTitleVisible(false);
        GameManager.instance.Pause(true);
        m_NewsPopup.SetActive(true);

        m_PopupTitle.text = m_Event[0].name;
        m_PopupText.text = m_Event[0].desc;
        if(m_Event[0].effect_type > 0)
        {
            m_PopupEffect.gameObject.SetActive(true);
            // effect_type is 1-based into m_Effect_Type, whose keys Start replaced with game data
            // format strings; 0 means there is no effect line.
            m_PopupEffect.text = string.Format(m_Effect_Type[m_Event[0].effect_type - 1], m_Event[0].effect_value);
        }
        else
        {
            m_PopupEffect.gameObject.SetActive(false);
        }

        setTimer();
    }

    void PanelClose()
    {
        gameObject.SetActive(false);
    }

    public void setClose()
    {
        if (m_Event.Count > 1)
        {
            // Setting the timer to exactly 5 makes the next frame's added delta pass the
            // greater-than-5 check.
            m_ChangeTime = 5.0f;
        }
        else if (m_Event.Count > 0)
        {
            m_CloseTime = 5.0f;
        }
    }

    public void PopupClose()
    {
        m_NewsPopup.SetActive(false);
        GameManager.instance.Pause(false);
    }
}
