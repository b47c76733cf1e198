/*
 * Fills a history row with an event's name and its playdate, shown as a zero-padded date.
 */
using UnityEngine;
using Mono.Data.SqliteClient;
using ICSharpCode.SharpZipLib.BZip2;

public class HistorySlot : MonoBehaviour
{
    public UILabel m_Date;
    public UILabel m_Title;

    private int[] m_Days = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setHistory(DataManager.Event even)
    {
        m_Date.text = getDate(even.playdate);

        m_Title.text = even.name;
    }

    /// <summary>
    /// Uses the same day-count conversion as Graph.getDate, with every fourth year as leap, but
    /// pads the result: 400 gives 0001.02.04 and 1 gives 0000.01.01.
    /// </summary>
    public string getDate(int date)
    {
        int y = date / 365;
        int leap = y / 4;

        y = (date - leap - 1) / 365;

        int tempDay = (date - leap - 1) % 365 + 1;

        int Month = 1, i = 0;

        while (tempDay > 0)
        {
            // February's length is rewritten in the array for the computed year before each month
            // check.
            if (y % 4 == 0)
                m_Days[1] = 29;
            else
                m_Days[1] = 28;

            if (tempDay - m_Days[i] > 0)
            {
                tempDay -= m_Days[i];
                Month++;
            }
            else
            {
                break;
            }
            i++;
        }

        //                                   Y, M, D
        return string.Format("{0:0000}.{1:00}.{2:00}", y, Month, tempDay);

    }
}
