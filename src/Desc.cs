/*
 * Component holding two labels, a description and a date.
 */
using UnityEngine;

public class Desc : MonoBehaviour
{
    public UILabel m_Desc;
    public UILabel m_Date;
}
