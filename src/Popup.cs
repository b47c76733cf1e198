/*
 * Start swaps the label's text, used as a key, for its game-data entry; yes quits the app, and no
 * clears the exit-popup flag and hides the popup.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
    public UILabel m_Text;

    void Start()
    {
        m_Text.text = DataManager.instance.m_GameDataList[m_Text.text];
    }

    public void onYes()
    {
        Application.Quit();
    }

    public void onNo()
    {
        AudioManager.Instance.PlayOneShot("es_ui_close");
        DataManager.instance.m_isExitPopupOpen = false;
        gameObject.SetActive(false);
    }
}
