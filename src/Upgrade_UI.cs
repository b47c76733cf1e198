/*
 * Builds the research screen's upgrade slots from DataManager's upgrade list, showing only those
 * whose prerequisite upgrade level is met. Each slot is instantiated from the "UpgradeSlot"
 * resource under m_Grid, placed by getPosition and recorded in m_UpgradeSlotList.
 * setPreUpgradeSuccess later adds newly qualifying slots, and that list keeps them from being
 * added twice. TutoSlot searches the same list to find the slot for the tutorial arrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade_UI : MonoBehaviour {

    private const float GAP = 70.0f;
    private const float EVENNUMBER = 35.0f;

    public GameObject m_Select;

    public Transform m_Grid;

    public UILabel m_Upgrade_Need;
    public UILabel m_Desc;
    public UILabel m_Cost;

    public UILabel m_lbName;

    private bool m_isSetting;

    private List<Upgrade_Slot> m_UpgradeSlotList = new List<Upgrade_Slot>();
    
    void Start()
    {
        if (DataManager.instance.m_UpgradeList.Count > 0)
        {
            for( int i = 0; i< DataManager.instance.m_UpgradeList.Count;i ++)
            {
                if (isPreUpgradeSuccess(DataManager.instance.m_UpgradeList[i]))
                {
                    addSlot(DataManager.instance.m_UpgradeList[i], i);
                }
            }
        }
        // The label's current text is used as the lookup key into m_GameDataList. Start runs only
        // once, so the translated text is never looked up again.
        m_Upgrade_Need.text = DataManager.instance.m_GameDataList[m_Upgrade_Need.text];
        // OnEnable runs before Start on first activation, so this flag keeps OnEnable from setting
        // the tutorial arrow until the slots exist.
        m_isSetting = true;

        if (GameManager.instance.m_TutoCount[2] < 1)
        {
            GameManager.instance.TutoArrowSetting2(1);
        }
    }
    void OnEnable()
    {
        if (GameManager.instance.m_TutoCount[2] < 1 && m_isSetting)
        {
            GameManager.instance.TutoArrowSetting2(1);
        }

    }
    void Update()
    {

    }

    public void addSlot(DataManager.Upgrade upgrade, int slot)
    {
        GameObject tObj = Object.Instantiate(Resources.Load("UpgradeSlot")) as GameObject;
        tObj.transform.parent = m_Grid;
        // The list index is passed as the slot number in both Start and setPreUpgradeSuccess, so
        // each upgrade gets the same number either way.
        tObj.transform.localPosition = getPosition(upgrade.Ui_Position_X, upgrade.Ui_Position_Y);
        tObj.transform.localScale = Vector3.one;
        tObj.GetComponent<Upgrade_Slot>().setUpgrade(upgrade,slot);
        m_UpgradeSlotList.Add(tObj.GetComponent<Upgrade_Slot>());
    }

    public Vector3 getPosition(int x,int y)
    {
        Vector3 pos = new Vector3();
        // x is the row and y the column, both counted from 1; for example, x=2, y=3 gives (140 +
        // 35, -70) = (175, -70).
        pos.x = (y-1) * GAP;
        pos.y = (x - 1) * -GAP;
        if (x % 2 == 0)
        {
            pos.x += EVENNUMBER;
        }

        return pos;
    }

    private void Close()
    {
        // Deactivating keeps the built slots, and Start does not run again on reactivation.
        gameObject.SetActive(false);
    }

    void setClose()
    {
        AudioManager.Instance.PlayOneShot("es_ui_close");

        animation.Play("Research_Close");
    }

    public bool isPreUpgradeSuccess(DataManager.Upgrade upgrade)
    {
        string up_name = upgrade.Pre_Upgrade_Name;
        int up_lev = GameManager.instance.getUpgradeLevel(up_name);
        if (up_lev >= upgrade.Pre_Upgrade_Level)
        {
            return true;
        }

        return false;
    }

    public bool isAddUpgradeSlot(DataManager.Upgrade upgrade)
    {
        for (int i = 0; i < m_UpgradeSlotList.Count; i++)
        {
            if (m_UpgradeSlotList[i].m_UpgradeInfo == upgrade)
            {
                return false;
            }
        }
        return true;

    }

    public void setPreUpgradeSuccess()
    {
        for (int i = 0; i < DataManager.instance.m_UpgradeList.Count; i++)
        {
            // Only entries with a positive required level are rechecked.
            if (DataManager.instance.m_UpgradeList[i].Pre_Upgrade_Level > 0 && isPreUpgradeSuccess(DataManager.instance.m_UpgradeList[i]) && isAddUpgradeSlot(DataManager.instance.m_UpgradeList[i]))
            {
                addSlot(DataManager.instance.m_UpgradeList[i], i);
            }
        }
    }

    public Transform TutoSlot()
    {
        for (int i = 0; i < m_UpgradeSlotList.Count; i++)
        {
            if (m_UpgradeSlotList[i].m_UpgradeInfo.Upgrade_Name.Equals("ATK_MISSILE"))
            {
                return m_UpgradeSlotList[i].transform;
            }
        }
        // Null until the missile slot has been added.
        return null;
    }
}
