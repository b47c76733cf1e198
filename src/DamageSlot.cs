/*
 * Fills the slot's three labels from one Damaged record: the date through getDate, the type as
 * given, and the damage comma-formatted.
 */
using UnityEngine;

public class DamageSlot : MonoBehaviour
{
    public UILabel m_Date;
    public UILabel m_Type;
    public UILabel m_Damage;

    public void setSlot(DataManager.Damaged damaged)
    {
        m_Date.text = DataManager.instance.getDate(damaged.Date);
        m_Type.text = damaged.Type;
        m_Damage.text = DataManager.instance.setComma(damaged.Damage.ToString());
    }
}
