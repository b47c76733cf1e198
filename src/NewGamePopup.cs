/*
 * Confirmation popup that shows the saved date, read as a day count from the first earth status
 * entry, and scales in from zero on each enable. Yes starts a new game through DataManager, and No
 * only hides the popup.
 */
using UnityEngine;

public class NewGamePopup : MonoBehaviour
{
    public UILabel m_Date;
    public UILabel m_Title;

    public TweenScale m_Tween;

    private int[] m_Days = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

    void Start()
    {
        m_Title.text = DataManager.instance.m_GameDataList[m_Title.text];
    }

    void Update()
    {

    }

    public void OnEnable()
    {
        int date = int.Parse(DataManager.instance.m_EarthStatus[0]);
        m_Date.text = getDate(date);

        m_Tween = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        m_Tween.from = Vector3.zero;
        m_Tween.Play();
    }

    public void onYes()
    {
        AudioManager.Instance.PlayOneShot("es_ui_click");
        DataManager.instance.onNewGameStart();
        gameObject.SetActive(false);
    }
    public void onNo()
    {
        AudioManager.Instance.PlayOneShot("es_ui_close");
        gameObject.SetActive(false);
    }

    public string getDate(int date)
    {
        // Converts a day count to year.month.day by removing one day for every four years. For
        // example, 800 gives leap 0, year 799 / 365 = 2 and day 799 % 365 + 1 = 70; subtracting 31
        // and 28 leaves 11, so the result is "2.3.11".
        int year = date / 365;
        int leap = year / 4;
        year = (date - leap - 1) / 365;

        int tempDay = (date - leap - 1) % 365 + 1;
        int month = 1;
        int idx = 0;
        //tempMonth만큼 월을 빼고 month를 추가한다.
        while (tempDay > 0)
        {
            // February's length is rewritten in the shared array on each pass, with 29 days only
            // when the year is divisible by 4.
            if (year % 4 == 0)
                m_Days[1] = 29;
            else
                m_Days[1] = 28;

            if (tempDay - m_Days[idx] > 0)
            {
                tempDay -= m_Days[idx];
                month++;
            }
            else
                break;

            idx++;
        }

        return year + "." + month + "." + tempDay;
    }
}
