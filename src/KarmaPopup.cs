/*
 * Fills a karma message from game data with two values scaled by karma, and closing unpauses the
 * game.
 */
using UnityEngine;

public class KarmaPopup : MonoBehaviour
{
    public UILabel m_Title;
    public UILabel m_Text;

    void Setting()
    {
        m_Title.text = DataManager.instance.m_GameDataList[m_Title.text];
        // Karma is capped at 10, for example 14 becomes 10, which gives 500 and 150 for the two
        // values.
        int count = DataManager.instance.m_KarmaValue > 10 ? 10 : DataManager.instance.m_KarmaValue;
        float value1 = count * 50;

        int value2 = count * 15;

        m_Text.text = string.Format(DataManager.instance.m_GameDataList[m_Text.text], value1, value2);
    }

    void Update()
    {

    }

    public void onClose()
    {
        GameManager.instance.Pause(false);
        gameObject.SetActive(false);
    }
}
