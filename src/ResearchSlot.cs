/*
 * A research-screen slot that setResearch binds to an entry and slot number, showing its icon and
 * level. A click while its toggle is off shows the entry's name, description and cost in the
 * research panel. While the toggle is on, the click buys a level if the research points cover the
 * cost: it saves, refreshes the panel, reports the event and achievement, and ends tutorial step
 * 3. Otherwise it plays a fail sound.
 */
using UnityEngine;

public class ResearchSlot : MonoBehaviour {
    public int m_SlotNo;
    public DataManager.Research m_ResearchInfo;
    public UILabel m_lbLevel;
    public UISprite m_Icon;
    private UIToggle m_Toggle;

	// Use this for initialization
	void Start () {
        // OnClick reads this toggle, so the slot needs a UIToggle, and a click before Start would
        // throw.
        m_Toggle = GetComponent<UIToggle>();
	}

    void OnClick()
    {
        // 선택했을 경우
        if (!m_Toggle.value)
        {
            GameManager.instance.m_ResearchUI.m_Desc.text = m_ResearchInfo.Desc;
            GameManager.instance.m_ResearchUI.m_Cost.text = m_ResearchInfo.cost.ToString();
            GameManager.instance.m_ResearchUI.m_lbName.text = m_ResearchInfo.Name;
        }
        else if (m_ResearchInfo.cost <= GameManager.instance.m_Earth.m_ResearchPoint)
        {
            AudioManager.Instance.PlayOneShot("es_ui_research");
            // Reached only when the cost is at most the points held, so a cost of 30 passes with
            // exactly 30 points.
            GameManager.instance.m_Earth.UseResearchPoint(m_ResearchInfo.cost);
            DataManager.instance.m_ResearchList[m_SlotNo].Level++;
            DataManager.instance.SaveResearchInfo(m_SlotNo);

            GameManager.instance.m_ResearchUI.m_Cost.text = m_ResearchInfo.cost.ToString();
            setLabel();
            GameManager.instance.m_ResearchUI.setPreResearchSeccess();

            // The slot is reported 1-based, so slot 0 goes out as 1.
            GameManager.instance.isEvent(Earth.RESEARCH_COUNT, m_SlotNo + 1, m_ResearchInfo.Level);
            ServerManager.instance.AchieveResearch(1);

            if (GameManager.instance.m_TutoCount[3] < 1)
            {
                GameManager.instance.m_TutoArrow.SetActive(false);
                GameManager.instance.m_TutoCount[3] = 1;
                PlayerPrefs.SetInt("Tuto3", 1);
            }
        }
        else
        {
            AudioManager.Instance.PlayOneShot("es_ui_fail");
        }
    }

    public void setResearch(DataManager.Research research, int slot)
    {
        m_SlotNo = slot;
        m_ResearchInfo = research;
        setLabel();
    }

    private void setLabel()
    {
        m_Icon.spriteName = m_ResearchInfo.Research_Name;
        m_lbLevel.text = m_ResearchInfo.Level.ToString();
    }
}
