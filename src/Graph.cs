/*
 * Draws a line graph and a set of status slots from DataManager.getGraphData rows, each a string
 * array whose column 0 is a day count. setGraph sorts the rows by day and reads the column picked
 * by m_GraphKind: float money when it is 1, long counts otherwise. It scales each value to a 0–100
 * height and places one linked Point per row. setStatusSlot then shows the earliest value, its
 * change against the current Earth figure, and column sums. resetPoint must run before setGraph is
 * called again, because setPoint appends to m_PointList.
 */
using ICSharpCode.SharpZipLib.BZip2;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Graph : MonoBehaviour
{
    public Rect m_GraphRect;
    private Texture2D m_Temp;
    /// <summary>
    /// Picks the row column to plot and the mode: 1 parses column 1 as float money, any other value
    /// parses that column as long. It also sets the slot count to 8 minus this value, so 1 gives 7
    /// slots and 2 gives 6.
    /// </summary>
    public int m_GraphKind;
    public Transform m_Grid;
    public GameObject m_StatusSlot;
    /// <summary>
    /// Two labels: index 0 shows the first row's value and date, index 1 the last row's; setPoint
    /// parents them to the first and last points.
    /// </summary>
    public Desc[] m_Desc;
    public GameObject m_Point;
    public string[] m_Title;

    /// <summary>
    /// Month lengths for getDate, which rewrites the February entry to 28 or 29 on every call.
    /// </summary>
    private int[] m_Days = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    private List<Status_Slot> m_SlotList = new List<Status_Slot>();
    private List<Point> m_PointList = new List<Point>();

    /// <summary>
    /// Column indices into each graph row: counts in 3 to 6 are summed as long, money in 7 to 11 as
    /// float.
    /// </summary>
    private const int DELIVERY = 3;
    private const int NATURAL_DEATH = 4;
    private const int ACCIDENTAL_DEATH = 5;
    private const int WARMING_DEATH = 6;
    private const int REVENUE = 7;
    private const int MISSILE_COST = 8;
    private const int AA_COST = 9;
    private const int FIGHTER_COST = 10;
    private const int ROBOT_COST = 11;

    // Use this for initialization
    void Start()
    {
        setGraph();
    }

    /// <summary>
    /// Titles are replaced in place by their DataManager entries; titles without an entry stay as
    /// they are, and a later call looks up the already replaced text.
    /// </summary>
    public void setGameData()
    {
        for (int i = 0; i < m_Title.Length; i++)
        {
            if (DataManager.instance.m_GameDataList.ContainsKey(m_Title[i]))
            {
                m_Title[i] = DataManager.instance.m_GameDataList[m_Title[i]];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void setStatusSlot(ArrayList list)
    {

        // Slots are created only on the first call and reused afterwards; m_Title needs at least 8
        // - m_GraphKind entries.
        if (m_SlotList.Count == 0)
        {
            for (int i = 0; i < 8 - m_GraphKind; i++)
            {
                GameObject temp = Instantiate(m_StatusSlot) as GameObject;
                temp.transform.parent = m_Grid;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                m_SlotList.Add(temp.GetComponent<Status_Slot>());
                m_SlotList[i].setTitle(m_Title[i]);
            }
        }

        // Row 0 is the earliest day after setGraph's sort, so the first slot shows the starting
        // value and the second its change up to now.
        if (m_GraphKind == 1)
        {
            // 0 : 누적방위비
            m_SlotList[0].setText(((string[])list[0])[m_GraphKind] + "B$");

            // 1 : 지구 보유 금
            float temp = float.Parse(GameManager.instance.m_Earth.getMoneyData()) - float.Parse(((string[])list[0])[1]);
            // Negative differences already carry a minus sign, so only zero or positive ones get a
            // '+'. With money text 120.5 and an earliest value of 100 the slot reads 120.5B$
            // (+20.50B$).
            string tempString = temp >= 0 ? "+" : string.Empty;
            m_SlotList[1].setText(GameManager.instance.m_Earth.getMoneyData() + "B$ (" + tempString + string.Format("{0:0.00}B$)", temp));

            // 2 : 배달비
            m_SlotList[2].setText(string.Format("{0:0.00}B$", getDataSumToFloat(list, REVENUE)));

            // 3 : 미사일방위비
            m_SlotList[3].setText(string.Format("{0:0.00}B$", getDataSumToFloat(list, MISSILE_COST)));

            // 4 : 대공방위비
            m_SlotList[4].setText(string.Format("{0:0.00}B$", getDataSumToFloat(list, AA_COST)));

            // 5 : 전투기방위비
            m_SlotList[5].setText(string.Format("{0:0.00}B$", getDataSumToFloat(list, FIGHTER_COST)));

            // 6 : 로봇방위비
            m_SlotList[6].setText(string.Format("{0:0.00}B$", getDataSumToFloat(list, ROBOT_COST)));
        }
        else if (m_GraphKind == 2)
        {
            // 0 : 지구 총 인구수
            m_SlotList[0].setText(setComma(((string[])list[0])[m_GraphKind]));

            // 1 : 지구 현재 인구수 (변동인구수)
            long temp = GameManager.instance.m_Earth.m_Population - long.Parse(((string[])list[0])[2]);
            string tempString = temp >= 0 ? "+" : string.Empty;
            // setComma groups both numbers and keeps a leading minus, so a drop of 1234567 shows
            // as (-1,234,567).
            m_SlotList[1].setText(setComma(GameManager.instance.m_Earth.m_Population.ToString()) + "(" + tempString + setComma(temp.ToString()) + ")");

            // 2 : 이송
            m_SlotList[2].setText(setComma(getDataSumToLong(list, DELIVERY).ToString()));

            // 3 : 사망
            m_SlotList[3].setText(setComma(getDataSumToLong(list, NATURAL_DEATH).ToString()));

            // 4 : 전사
            m_SlotList[4].setText(setComma(getDataSumToLong(list, ACCIDENTAL_DEATH).ToString()));

            // 5 : 폭사
            m_SlotList[5].setText(setComma(getDataSumToLong(list, WARMING_DEATH).ToString()));
        }

        m_Grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Sums one column over all rows; an empty list gives 0, and a non-numeric cell makes
    /// float.Parse throw.
    /// </summary>
    float getDataSumToFloat(ArrayList list, int kind)
    {
        float temp = 0f;
        for (int i = 0; i < list.Count; i++)
        {
            string[] tempData = (string[])list[i];
            temp += float.Parse(tempData[kind]);
        }
        return temp;
    }

    long getDataSumToLong(ArrayList list, int kind)
    {
        long temp = 0;
        for (int i = 0; i < list.Count; i++)
        {
            string[] tempData = (string[])list[i];
            temp += long.Parse(tempData[kind]);
        }
        return temp;
    }

    /// <summary>
    /// Each new point is passed to the previous one's setLine, so lines run from point i-1 to point
    /// i; the m_PointList[i - 1] indexing assumes the list started empty.
    /// </summary>
    void setPoint(List<Vector2> PositionList)
    {
        for (int i = 0; i < PositionList.Count; i++)
        {
            GameObject temp = Instantiate(m_Point) as GameObject;
            temp.transform.parent = this.transform;
            // x comes from the index alone, starting at -180 and stepping 12; only y of the passed
            // position is used, shifted down by 60, so a height of 63 lands at local y 3.
            temp.transform.localPosition = new Vector3(-180 + i * 12, PositionList[i].y - 60, 0);
            temp.transform.localScale = Vector3.one;
            Point tempPoint = temp.GetComponent<Point>();
            m_PointList.Add(tempPoint);

            if (i > 0)
            {
                m_PointList[i - 1].setLine(temp.transform);
            }

            // if the point is first
            if (i == 0)
            {
                m_Desc[0].transform.parent = temp.transform;
                m_Desc[0].transform.localPosition = new Vector3(0, -10, 0);
            }

            // if the point is last
            if (i == PositionList.Count - 1)
            {
                m_Desc[1].transform.parent = temp.transform;
                m_Desc[1].transform.localPosition = new Vector3(0, -10, 0);
            }
        }
    }

    /// <summary>
    /// Called from Start and again by Status_UI.OnEnable; with no rows it returns before drawing
    /// points or filling slots.
    /// </summary>
    public void setGraph()
    {
        setGameData();
        ArrayList temp = DataManager.instance.getGraphData();
        // Ordering rows by day number puts the earliest at index 0 and the latest last, which the
        // Desc labels and slot differences rely on.
        temp.Sort(new compareDate());
        if (temp.Count == 0)
        {
            return;
        }

        if (m_GraphKind == 1)
        {
            List<float> tempList = getDataListFloat(temp);
            float tempMin = FindMinFloat(tempList);
            float tempMax = FindMaxFloat(tempList);
            
            List<Vector2> tempPositionList = new List<Vector2>();
            
            for (int i = 0; i < temp.Count; i++)
            {
                // Height is (value - min) * 100 / (max - min) plus 13: with min 200, max 600 and
                // value 400 this gives 50 + 13 = 63. When all values match, getHeight returns 0,
                // so every point sits at 13.
                tempPositionList.Add(new Vector2(i * 9 + 13, getHeight(tempMax - tempMin, tempList[i] - tempMin) + 13));
            }
            
            setPoint(tempPositionList);
        }
        else
        {
            List<long> tempList = getDataList(temp);
            long tempMin = FindMinLong(tempList);
            long tempMax = FindMaxLong(tempList);

            List<Vector2> tempPositionList = new List<Vector2>();

            for (int i = 0; i < temp.Count; i++)
            {
                tempPositionList.Add(new Vector2(i * 9 + 13, getHeight(tempMax - tempMin, tempList[i] - tempMin) + 13));
            }

            setPoint(tempPositionList);
        }

        setStatusSlot(temp);
    }

    /// <summary>
    /// Parses column m_GraphKind of each row as long, and on the first and last rows writes the raw
    /// value and the converted date into the two Desc labels.
    /// </summary>
    public List<long> getDataList(ArrayList list)
    {
        List<long> temp = new List<long>();
        for (int i = 0; i < list.Count; i++)
        {
            string str = ((string[])list[i])[m_GraphKind];

            temp.Add(long.Parse(str));
            if (i == 0)
            {
                string date = getDate(int.Parse(((string[])list[i])[0]));

                m_Desc[0].m_Desc.text = str;
                m_Desc[0].m_Date.text = date;
            }
            if (i == list.Count - 1)
            {
                string date = getDate(int.Parse(((string[])list[i])[0]));

                m_Desc[1].m_Desc.text = str;
                m_Desc[1].m_Date.text = date;
            }
        }

        return temp;
    }

    /// <summary>
    /// Sorts a copy so the caller's list stays in row order; the list must not be empty, which
    /// setGraph ensures.
    /// </summary>
    public long FindMinLong(List<long> list)
    {
        List<long> temp = new List<long>(list);
        temp.Sort();
        return temp[0];
    }

    public long FindMaxLong(List<long> list)
    {
        List<long> temp = new List<long>(list);
        temp.Sort();
        return temp[list.Count - 1];
    }

    /// <summary>
    /// Float counterpart of getDataList; the Desc labels show the value with two decimals and a B$
    /// suffix, so 100.5 reads 100.50B$.
    /// </summary>
    public List<float> getDataListFloat(ArrayList list)
    {
        List<float> temp = new List<float>();
        for (int i = 0; i < list.Count; i++)
        {
            string str = ((string[])list[i])[m_GraphKind];

            temp.Add(float.Parse(str));
            if (i == 0)
            {
                string date = getDate(int.Parse(((string[])list[i])[0]));

                m_Desc[0].m_Desc.text = string.Format("{0:0.00}B$", float.Parse(str));
                m_Desc[0].m_Date.text = date;
            }
            if (i == list.Count - 1)
            {
                string date = getDate(int.Parse(((string[])list[i])[0]));

                m_Desc[1].m_Desc.text = string.Format("{0:0.00}B$", float.Parse(str));
                m_Desc[1].m_Date.text = date;
            }
        }

        return temp;
    }

    public float FindMinFloat(List<float> list)
    {
        List<float> temp = new List<float>(list);
        temp.Sort();
        return temp[0];
    }

    public float FindMaxFloat(List<float> list)
    {
        List<float> temp = new List<float>(list);
        temp.Sort();
        return temp[list.Count - 1];
    }

    /// <summary>
    /// Returns target as a whole percentage of center, truncated toward zero; a zero range returns
    /// 0 instead of dividing by zero.
    /// </summary>
    public int getHeight(float center, float target)
    {
        if (center == 0f)
            return 0;
        return (int)((target * 100) / center);
    }

    public int getHeight(long center, long target)
    {
        if (center == 0)
            return 0;
        return (int)((target * 100) / center);
    }

    public class compareDate : IComparer
    {
        public int Compare(object a, object b)
        {
            int compA = int.Parse(((string[])a)[0]);
            int compB = int.Parse(((string[])b)[0]);
            if (compA > compB)
                return 1;
            else if (compA < compB)
                return -1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Turns a day count into year.month.day without zero padding, treating every fourth year, year
    /// 0 included, as leap.
    /// </summary>
    public string getDate(int Date)
    {
        int tempYear = Date / 365;
        int tempLeap = tempYear / 4;
        // A rough year first gives the leap-day count; removing those days and one more makes day
        // 1 fall on the first of January. For 400 this gives year 1 and day-of-year 35.
        tempYear = (Date - tempLeap - 1) / 365;
        int tempDay = (Date - tempLeap - 1) % 365 + 1;

        int Month = 1, i = 0;

        // Subtracts whole months while the remaining day exceeds the month length; 35 loses
        // January's 31 and stops in February, giving 1.2.4.
        while (tempDay > 0)
        {
            if (tempYear % 4 == 0)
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

        //                             Y,    M,     D
        return tempYear + "." + Month + "." + tempDay;
    }

    /// <summary>
    /// The Desc labels are moved back under the graph first, so destroying the points does not
    /// destroy them. Every point is then destroyed and m_PointList emptied.
    /// </summary>
    public void resetPoint()
    {
        m_Desc[0].transform.parent = this.transform;
        m_Desc[1].transform.parent = this.transform;
        for (int i = m_PointList.Count, j = 0; j < i; j++)
        {
            Destroy(m_PointList[0].gameObject);
            m_PointList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Walks the digits from the right and puts a comma before each digit that starts a new group
    /// of three, unless that character is a minus: 1234567 becomes 1,234,567 and -123 stays -123.
    /// </summary>
    public string setComma(string number)
    {
        string returnString = string.Empty;
        for (int i = 1; i <= number.Length; i++)
        {
            if (i > 1 && i % 3 == 1 && number[number.Length - i] != '-')
            {
                returnString = number[number.Length - i] + "," + returnString;
            }
            else
            {
                returnString = number[number.Length - i] + returnString;
            }
        }

        return returnString;
    }
}
