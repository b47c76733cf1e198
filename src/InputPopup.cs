/*
 * Name-entry popup. On start, both labels are swapped from lookup keys to game data text, and each
 * enable scales the popup up from zero over 0.2 seconds. Confirming starts a new game, saves the
 * entered alliance name, resets the saved Explosion value to 0 and loads the game. Cancelling
 * stores an empty alliance name.
 */
using UnityEngine;

public class InputPopup : MonoBehaviour
{
    public UILabel m_Title;
    public UILabel m_InputText;
    public UIInput m_Input;

    public TweenScale m_Tween;
    // Use this for initialization
    void Start()
    {
        m_Title.text = DataManager.instance.m_GameDataList[m_Title.text];
        m_InputText.text = DataManager.instance.m_GameDataList[m_InputText.text];
    }

    void OnEnable()
    {
        m_Tween = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        m_Tween.from = Vector3.zero;
        m_Tween.Play();
    }

    void Update()
    {

    }

    public void onYes()
    {
        AudioManager.Instance.PlayOneShot("es_ui_click");

        DataManager.instance.setNewGame();
        // An empty entry falls back to the default name before it is saved, so the stored name is
        // never empty on this path.
        if (m_Input.value.Length == 0)
        {
            m_Input.value = "EDF";
        }

        PlayerPrefs.SetString("ALLIANCE_NAME", m_Input.value);
        PlayerPrefs.SetInt("Explosion", 0);
        DataManager.instance.onLoadGame();

        gameObject.SetActive(false);
    }
    public void onNo()
    {
        AudioManager.Instance.PlayOneShot("es_ui_close");
        PlayerPrefs.SetString("ALLIANCE_NAME", string.Empty);
        gameObject.SetActive(false);
    }
}
