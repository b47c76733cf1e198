/*
 * Shows one upgrade's icon, level and grade badge, and handles buying it. setUpgrade binds the
 * slot to an entry and its index in DataManager.m_UpgradeList. A click shows the details when the
 * toggle is off, and when it is on tries to buy the next level. A purchase spends Earth money,
 * raises and saves the stored level, refreshes the labels, switches on any feature tied to the
 * upgrade, and reports the event and achievement.
 */
using UnityEngine;

public class Upgrade_Slot : MonoBehaviour {
    public int m_SlotNo;
    public DataManager.Upgrade m_UpgradeInfo;
    public UILabel m_lbLevel;
    public UISprite m_Icon;
    public GameObject m_SelectEffect;
    public UISprite m_SelectIcon;
    private UIToggle m_Toggle;
    public UISprite m_Grade;

	// Use this for initialization
	void Start () {
        m_Toggle = GetComponent<UIToggle>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // 선택했을 경우
        string tempKind = m_UpgradeInfo.Upgrade_Name.Split('_')[0];
        // The kind, taken from the name before its first underscore (ATK_AA gives ATK), keys the
        // max-level table. When the toggle is unset, the click only fills the description, cost
        // and name labels.
        if (!m_Toggle.value)
        {
            GameManager.instance.m_UpgradeUI.m_Desc.text = m_UpgradeInfo.Desc;
            GameManager.instance.m_UpgradeUI.m_Cost.text = m_UpgradeInfo.cost + "B$";
            GameManager.instance.m_UpgradeUI.m_lbName.text = m_UpgradeInfo.Name;
        }
        else
        {
            // Buys only when the cost does not exceed current money and the level is below the
            // kind's maximum; otherwise the fail sound plays.
            if (m_UpgradeInfo.cost <= GameManager.instance.m_Earth.m_Money && m_UpgradeInfo.Level < DataManager.instance.m_UpgradeMaxLevel[tempKind])
            {
                AudioManager.Instance.PlayOneShot("es_ui_upgrade");
                GameManager.instance.m_Earth.UseMoney(m_UpgradeInfo.cost);
                DataManager.instance.m_UpgradeList[m_SlotNo].Level++;
                // Reads the entry back from the list, so the labels below use the stored level and
                // cost.
                m_UpgradeInfo = DataManager.instance.m_UpgradeList[m_SlotNo];
                DataManager.instance.SaveUpgradeInfo(m_SlotNo);

                GameManager.instance.m_UpgradeUI.m_Cost.text = m_UpgradeInfo.cost + "B$";

                setLabel();
                GameManager.instance.SaveEarthStatus();
                GameManager.instance.m_UpgradeUI.setPreUpgradeSuccess();

                // Upgrades with these exact names switch on a matching feature; the range upgrades
                // pass the new level to setRange.
                if (m_UpgradeInfo.Upgrade_Name.Equals("ATK_AA"))
                {
                    GameManager.instance.m_MeteorGaurd.gameObject.SetActive(true);
                }
                else if (m_UpgradeInfo.Upgrade_Name.Equals("ADD_AA_RANGE") || m_UpgradeInfo.Upgrade_Name.Equals("ATK_AA_RANGE"))
                {
                    GameManager.instance.m_MeteorGaurd.setRange(m_UpgradeInfo.Level);
                }
                else if (m_UpgradeInfo.Upgrade_Name.Equals("ATK_SPACESHIP"))
                {
                    GameManager.instance.m_SAButton[0].gameObject.SetActive(true);
                    GameManager.instance.m_SAButton[0].setOn();
                }
                else if (m_UpgradeInfo.Upgrade_Name.Equals("ATK_ROBOT"))
                {
                    GameManager.instance.m_SAButton[1].gameObject.SetActive(true);
                    GameManager.instance.m_SAButton[1].setOn();
                }

                GameObject temp = OPManager.getGameObject<IconSelect>();
                temp.transform.parent = this.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;

                // The slot number is reported 1-based here.
                GameManager.instance.isEvent(Earth.UPGRADE_COUNT, m_SlotNo + 1, m_UpgradeInfo.Level);

                // 해당 종류의 무기 개발 횟수 서버 저장
                ServerManager.instance.AchieveUpgrade(1);

                // The first upgrade bought marks the tutorial step done, both in memory and in
                // PlayerPrefs.
                if (GameManager.instance.m_TutoCount[2] < 1)
                {
                    GameManager.instance.TutoArrowSetting(1, false);
                    GameManager.instance.m_TutoCount[2] = 1;
                    PlayerPrefs.SetInt("Tuto2", 1);
                    Debug.Log("Unity PlayerPrefs TUTO2 is " + PlayerPrefs.GetInt("Tuto2"));
                }
                setGrade();
            }
            else
            {
                AudioManager.Instance.PlayOneShot("es_ui_fail");
            }
            // Clamps the stored level back to the kind's maximum whenever it exceeds it, whether
            // or not this click bought anything.
            if (m_UpgradeInfo.Level > DataManager.instance.m_UpgradeMaxLevel[tempKind])
            {
                DataManager.instance.m_UpgradeList[m_SlotNo].Level = DataManager.instance.m_UpgradeMaxLevel[tempKind];
            }
        }
    }

    /// <summary>
    /// Must run before the slot is clicked, since it sets the index used to write back to
    /// DataManager.m_UpgradeList.
    /// </summary>
    public void setUpgrade(DataManager.Upgrade upgrade, int slot)
    {
        m_SlotNo = slot;
        m_UpgradeInfo = upgrade;
        setLabel();
        setGrade();
    }

    private void setLabel()
    {
        m_Icon.spriteName = m_UpgradeInfo.Upgrade_Name;
        m_SelectIcon.spriteName = m_UpgradeInfo.Upgrade_Name;
        m_lbLevel.text = m_UpgradeInfo.Level.ToString();
    }

    /// <summary>
    /// The badge follows the level. At or above the kind's maximum it shows icon_Lv2, at 10 or more
    /// icon_Lv1, at 5 or more icon_Lv0, and below 5 it is hidden. With a maximum of 15, level 12
    /// shows icon_Lv1. The maximum is checked first, so with a maximum of 8, reaching level 8 shows
    /// icon_Lv2.
    /// </summary>
    private void setGrade()
    {
        string tempKind = m_UpgradeInfo.Upgrade_Name.Split('_')[0];

        m_Grade.gameObject.SetActive(true);
        if (m_UpgradeInfo.Level >= DataManager.instance.m_UpgradeMaxLevel[tempKind])
        {
            m_Grade.spriteName = "icon_Lv2";
        }
        else if (m_UpgradeInfo.Level >= 10)
        {
            m_Grade.spriteName = "icon_Lv1";
        }
        else if (m_UpgradeInfo.Level >= 5)
        {
            m_Grade.spriteName = "icon_Lv0";
        }
        else
        {
            m_Grade.gameObject.SetActive(false);
        }
    }
}
