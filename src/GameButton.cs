/*
 * Toggles one popup panel per button and keeps a group of sibling buttons in step. OnClick opens
 * or closes its own popup, sets GameManager's popup flag and popup number, and pauses or resumes
 * the game. It then calls ClosePopup on every button in m_AnotherButtons, passing whether it has
 * just closed its popup. Each sibling marks itself closed; if it has a selection marker, it shows
 * full opacity after a close and half opacity otherwise.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {

    public int m_BtnKind;
    public GameObject m_Popup;
    private bool m_isOpen;

    public GameButton[] m_AnotherButtons;

    public GameObject m_Select;

    public UISprite m_ButtonImg;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        AudioManager.Instance.StopOneShot();
        AudioManager.Instance.PlayOneShot(Defines.ES_UI_CLICK);

        bool isImportantClose = false;

        if (m_Popup != null)
        {
            // Clicks are ignored while the popup's legacy Animation is playing, so an opening or
            // closing animation is never toggled midway. A popup with no Animation component can
            // always be toggled.
            if (m_Popup.animation == null || !m_Popup.animation.isPlaying)
            {
                if (!m_isOpen)
                {
                    GameManager.instance.m_isPopup = true;
                    GameManager.instance.m_nPopupNo = m_BtnKind;
                    m_Popup.SetActive(true);
                    m_isOpen = true;
                    GameManager.instance.Pause(true);
                    isImportantClose = false;

                    if (m_Select != null)
                    {
                        setSelect(true);
                        GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
                        m_ButtonImg.color = new Color(1, 1, 1, 1);
                    }
                }
                else
                {
                    GameManager.instance.m_isPopup = false;
                    GameManager.instance.m_nPopupNo = -1;
                    m_isOpen = false;
                    GameManager.instance.Pause(false);
                    isImportantClose = true;

                    if (m_Select != null)
                    {
                        // With a selection marker present, the popup is not deactivated here. The
                        // string message calls any setClose method on the popup's components, and
                        // that method handles the closing.
                        m_Popup.SendMessage("setClose");
                        setSelect(false);
                        GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
                        m_ButtonImg.color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        m_Popup.SetActive(false);
                    }
                }
            }
        }

        // isImportantClose is true only after this button has closed its popup. Opening the popup
        // therefore dims the siblings to half alpha, and closing it restores them to full.
        for (int i = 0; i < m_AnotherButtons.Length; i++)
        {
            m_AnotherButtons[i].ClosePopup(isImportantClose);
        }
    }

    public void ClosePopup(bool isClose)
    {
        if (m_Popup != null)
        {
            if (m_isOpen)
            {
                m_Popup.SendMessage("setClose");
            }

            m_isOpen = false;

            if (m_Select == null)
            {
                return;
            }

            if (isClose)
            {
                GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
                m_ButtonImg.color = new Color(1, 1, 1, 1);
                GetComponent<UIButton>().UpdateColor(true);
            }
            else
            {
                GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.5f);
                m_ButtonImg.color = new Color(1, 1, 1, 0.5f);
                GetComponent<UIButton>().UpdateColor(true);
            }
        }
    }

    public void setSelect(bool isOpen)
    {
        m_Select.SetActive(isOpen);
        // Reparents the marker under this button and resets its local position and scale. The
        // marker then sits at the button's origin at unit size, wherever it was before.
        m_Select.transform.parent = transform;
        m_Select.transform.localPosition = Vector3.zero;
        m_Select.transform.localScale = Vector3.one;
    }
}
