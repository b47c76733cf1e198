using UnityEngine;

public class Main_Touch : MonoBehaviour
{
    public Main_Touch()
    {
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    
    public void OnClick()
    {
        if (DataManager.instance.m_EarthStatus[0].Equals("737806"))
        {
            Application.LoadLevel(Defines.INTRO_SCENE);
        }
        else
        {
            Application.LoadLevel(Defines.GAME_SCENE);
        }
    }
}
