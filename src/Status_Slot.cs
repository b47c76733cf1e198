using UnityEngine;

public class Status_Slot : MonoBehaviour {
    public UILabel m_Title;
    public UILabel m_Text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setTitle(string title)
    {
        m_Title.text = title;
    }

    public void setText(string text)
    {
        m_Text.text = text;
    }
}
