/*
 * Replaces the label's text, read as a lookup key, with its game data entry; closing hides the
 * popup.
 */
using UnityEngine;

public class HModePopup : MonoBehaviour
{
    public UILabel m_Text;
    void Start()
    {
        m_Text.text = DataManager.instance.m_GameDataList[m_Text.text];
    }

    void Update()
    {

    }

    public void onClose()
    {
        gameObject.SetActive(false);
    }
}
