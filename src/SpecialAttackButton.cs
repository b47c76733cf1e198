/*
 * Toggles one of two GameManager flags, the space fighter flag for m_BtnKind 0 or the robot flag
 * for 1, and shows the state through its UIButton colour and selection marker. OnClick recolours
 * for the state the button is about to enter and then flips the flag. setOn forces the on state,
 * and setEnable only enables or disables the button. Any other m_BtnKind just plays the switch
 * sound and changes nothing.
 */
using UnityEngine;

public class SpecialAttackButton : MonoBehaviour
{
	const int SPACE_FIGHTER = 0;
    const int ROBOT = 1;

    public int m_BtnKind;
    public UIButton m_Button;

    public GameObject m_Select;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void OnClick()
    {
        AudioManager.Instance.PlayOneShot(Defines.ES_UI_SWITCH);

        switch (m_BtnKind)
        {
            case SPACE_FIGHTER:
                // The flag is read before it is flipped. If it was on, the button turns grey at
                // 0.5 and the marker hides, because the flip at the end turns the flag off.
                if (GameManager.instance.m_isSpaceFighterOn)
                {
                    m_Button.defaultColor = new Color(0.5f, 0.5f, 0.5f, 1);
                    m_Select.SetActive(false);
                }
                else
                {
                    m_Button.defaultColor = new Color(1, 1, 1, 1);
                    m_Select.SetActive(true);
                }
            
                GameManager.instance.m_isSpaceFighterOn
                    = !GameManager.instance.m_isSpaceFighterOn;
            break;

            case ROBOT:
                if (GameManager.instance.m_isRobotOn)
                {
                    m_Button.defaultColor = new Color(0.5f, 0.5f, 0.5f, 1);
                    m_Select.SetActive(false);
                }
                else
                {
                    m_Button.defaultColor = new Color(1, 1, 1, 1);
                    m_Select.SetActive(true);
                }

                GameManager.instance.m_isRobotOn
                    = !GameManager.instance.m_isRobotOn;
            break;
        }
    }

    /// <summary>
    /// Sets the on look and the flag without reading the current state or playing a sound.
    /// </summary>
    public void setOn()
    {
        switch (m_BtnKind)
        {
            case SPACE_FIGHTER:
            m_Button.defaultColor = new Color(1, 1, 1, 1);
            m_Select.SetActive(true);
            GameManager.instance.m_isSpaceFighterOn = true;
            break;

            case ROBOT:
            m_Button.defaultColor = new Color(1, 1, 1, 1);
            m_Select.SetActive(true);
            GameManager.instance.m_isRobotOn = true;
            break;
        }
    }

    public void setEnable(bool isEnable)
    {
        m_Button.isEnabled = isEnable;
    }
}
