using UnityEngine;

public class PopupClose : MonoBehaviour {

    public GameButton m_Button;
    public GameObject m_Select;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnClick()
    {
        m_Button.OnClick();
        m_Select.SetActive(false);
        GameManager.instance.Pause(false);
    }
}
