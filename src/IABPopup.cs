/*
 * Stores a title, body text and integer type that setPopup fills in; nothing here reads the type
 * afterwards.
 */
using UnityEngine;

public class IABPopup : MonoBehaviour
{
    public UILabel m_Title;
    public UILabel m_Text;

    public int m_Type;

    void Start()
    {
    }

    void Update()
    {
    }

    public void setPopup(string title, string text, int type)
    {
        m_Title.text = title;
        m_Text.text = text;
        m_Type = type;
    }
}
