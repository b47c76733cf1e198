/*
 * Runs a status window with two Graph tabs, a history list and a damage list. Start translates the
 * tab and alliance labels once. OnEnable redraws both graphs and fills the history and damage
 * grids with pooled slots, newest first. setClose returns those slots to the pool and starts the
 * close animation, and Close hides the window and clears the graph points. Both must run before
 * the window is enabled again, or slots and points pile up.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Status_UI : MonoBehaviour
{
    public Graph[] m_Graph;
    public GameObject m_History;
    public UILabel[] m_Tab;
    public UILabel m_Alliance;
    public UIGrid m_HistoryGrid;
    public List<GameObject> m_HistoryList;
    public UIPanel m_HistoryPanel;
    public UIGrid m_DamageGrid;
    public List<GameObject> m_DamageList;
    public UIPanel m_DamagePanel;

	// Use this for initialization
	void Start () {
        // Tabs without a DataManager entry keep their text, except tab 3, which gets a Korean or
        // English label based on the system language.
        for (int i = 0; i < m_Tab.Length; i++) {
            if (DataManager.instance.m_GameDataList.ContainsKey(m_Tab[i].text))
            {
                m_Tab[i].text = DataManager.instance.m_GameDataList[m_Tab[i].text];
            }
            else if (i == 3)
            {
                if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    m_Tab[i].text = "피해";
                }
                else
                {
                    m_Tab[i].text = "Damage";
                }
            }
        }

        // The label's own text is used as the key to a format string, which is filled with the
        // alliance name.
        m_Alliance.text = string.Format(DataManager.instance.m_GameDataList[m_Alliance.text], DataManager.instance.m_AllianceName);
	}

    void OnEnable()
    {
        m_Graph[0].setGraph();
        m_Graph[1].setGraph();

        List<DataManager.Event> tempList = DataManager.instance.m_EventList;

        if (tempList.Count > 0)
        {
            // Sorts the shared event list in place, latest playdate first; events with a playdate
            // of 0 or less get no slot.
            tempList.Sort(new compareDate());
            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i].playdate > 0)
                {
                    GameObject temp = OPManager.getGameObject<HistorySlot>();
                    temp.transform.parent = m_HistoryGrid.transform;
                    temp.transform.localScale = Vector3.one;

                    temp.GetComponent<HistorySlot>().setHistory(tempList[i]);

                    m_HistoryList.Add(temp);
                }
            }
            m_HistoryPanel.gameObject.SetActive(false);
            m_HistoryPanel.gameObject.SetActive(true);
            m_HistoryGrid.Reposition();
        }

        List<DataManager.Damaged> tempDamageList = DataManager.instance.m_DamageList;
        if (tempDamageList.Count > 0)
        {
            tempDamageList.Sort(new compareDate2());
            for (int i = 0; i < tempDamageList.Count; i++)
            {
                // Stops after index 30, so at most 31 damage entries, the latest ones, are shown.
                if (i > 30)
                    break;

                GameObject temp = OPManager.getGameObject<DamageSlot>();
                temp.transform.parent = m_DamageGrid.transform;
                temp.transform.localScale = Vector3.one;

                temp.GetComponent<DamageSlot>().setSlot(tempDamageList[i]);

                m_DamageList.Add(temp);
            }
            m_DamagePanel.gameObject.SetActive(false);
            m_DamagePanel.gameObject.SetActive(true);
            m_DamageGrid.Reposition();
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Each slot is moved under m_2dRoot before it goes back to the pool; index 0 is removed
    /// tempCount times, so the list ends empty.
    /// </summary>
    void setClose()
    {
        int tempCount = m_HistoryList.Count;
        for (int i = 0; i < tempCount; i++)
        {
            m_HistoryList[0].transform.parent = GameManager.instance.m_2dRoot;
            OPManager.Release<HistorySlot>(m_HistoryList[0]);
            m_HistoryList.RemoveAt(0);
        }

        tempCount = m_DamageList.Count;
        for (int i = 0; i < tempCount; i++)
        {
            m_DamageList[0].transform.parent = GameManager.instance.m_2dRoot;
            OPManager.Release<DamageSlot>(m_DamageList[0]);
            m_DamageList.RemoveAt(0);
        }

        AudioManager.Instance.PlayOneShot("es_ui_close");

        animation.Play("Research_Close");
    }

    /// <summary>
    /// resetPoint also detaches the Desc labels, so the next OnEnable rebuilds the graphs from an
    /// empty point list.
    /// </summary>
    void Close()
    {
        this.gameObject.SetActive(false);
        for (int i = 0; i < m_Graph.Length; i++)
        {
            m_Graph[i].resetPoint();
        }
    }

    /// <summary>
    /// Tab ids 0 and 1 are the graphs, 2 is the history grid and 3 the damage grid; any other id
    /// does nothing.
    /// </summary>
    public void GridReposition(int tabId)
    {
        switch (tabId)
        {
            case 0:
                m_Graph[0].m_Grid.GetComponent<UIGrid>().Reposition();
                break;
            case 1:
                m_Graph[1].m_Grid.GetComponent<UIGrid>().Reposition();
                break;
            case 2:
                m_HistoryGrid.Reposition();
                break;
            case 3:
                m_DamageGrid.Reposition();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Sorts descending by playdate so later events come first; compareDate2 does the same for
    /// damage dates.
    /// </summary>
    public class compareDate : IComparer<DataManager.Event>
    {
        public int Compare(DataManager.Event item1, DataManager.Event item2)
        {
            if (item1.playdate < item2.playdate)
                return 1;
            else if (item1.playdate > item2.playdate)
                return -1;
            else
                return 0;
        }
    }
    public class compareDate2 : IComparer<DataManager.Damaged>
    {
        public int Compare(DataManager.Damaged item1, DataManager.Damaged item2)
        {
            if (item1.Date < item2.Date)
                return 1;
            else if (item1.Date > item2.Date)
                return -1;
            else
                return 0;
        }
    }
}
