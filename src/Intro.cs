using UnityEngine;

public class Intro : MonoBehaviour
{
    public UILabel m_Intro;
    // Use this for initialization
    void Start()
    {
        m_Intro.text = string.Format(DataManager.instance.m_GameDataList[m_Intro.text], DataManager.instance.m_AllianceName);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        StartGame();
    }

    public void StartGame()
    {
        DataManager.instance.ChangeScene(Defines.GAME_SCENE);
    }
}
