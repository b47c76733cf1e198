/*
 * Holds an int value; a click removes the icon from the game's research list and hands its object
 * to OPManager.Release.
 */
using UnityEngine;

public class ResearchIcon : MonoBehaviour
{
    public int m_Value;

    public void setValue(int value)
    {
        m_Value = value;
    }

    void OnClick()
    {
        GameManager.instance.m_ResearchList.Remove(this);
        OPManager.Release<ResearchIcon>(gameObject);
    }
}
