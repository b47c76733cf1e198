/*
 * When a tab button is clicked, it activates only the tab at m_TabId and colours the button labels
 * with m_Color[0] for the chosen tab and m_Color[1] for the rest. It then has Status_UI reposition
 * that tab's grid. m_TabBtn must be at least as long as m_Tab.
 */
using UnityEngine;

public class Tab_Btn : MonoBehaviour {
    public Tab_Btn[] m_TabBtn;
    public GameObject[] m_Tab;
    public Color[] m_Color;
    public int m_TabId;
    public Status_UI m_StatusUI;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        TabEnable();
    }

    void TabEnable()
    {
        for (int i = 0; i < m_Tab.Length; i++)
        {
            bool tempBool = false;
            int tempInt = 1;
            if (i == m_TabId)
            {
                tempInt = 0;
                tempBool = true;
            }
            m_Tab[i].SetActive(tempBool);
            m_TabBtn[i].GetComponent<UILabel>().color = m_Color[tempInt];
        }

        m_StatusUI.GridReposition(m_TabId);
    }
}
