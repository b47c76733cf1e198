/*
 * Base for enemies. It holds current and maximum HP, the destroyed flag, the model and spark
 * objects, the space fighter attached to it and a once-per-life research flag. It also has death
 * helpers that subclasses call: RemoveList drops the object from the game's enemy list, and
 * CreateResearchIcon spawns a pooled research icon at the model.
 */
using UnityEngine;

public class Enemy : MonoBehaviour 
{
	protected bool m_isDestroy;
	protected float m_MaxHp;
	protected float m_NowHp;

	public Transform m_Model;
	public GameObject m_Spark;

	public Transform m_SpaceFighter;

	protected bool m_isResearch;

	public bool m_isTargetObject;

	public float MaxHp
    {
        get { return m_MaxHp; }
    }

    public bool isDestroy
    {
        get { return m_isDestroy; }
    }

	public void SetHpZero()
    {
        m_NowHp = 0;
    }

    public void setHP( float HP )
    {
        m_NowHp = HP;
        m_MaxHp = HP;
    }

    public float getHP()
    {
        return m_NowHp;
    }

    public void RemoveList()
    {
        GameManager.instance.m_EnemyList.Remove( gameObject );        
    }

    public void CreateResearchIcon( int value )
    {
        // Random.Range(0, 100) yields 0–99, so the roll always passes and only m_isResearch limits
        // the drop to one icon per life.
        if( UnityEngine.Random.Range( 0, 100 ) < 100 && !m_isResearch )
        {
            GameObject go = OPManager.getGameObject<ResearchIcon>();
            go.transform.parent = GameManager.instance.m_Root;
            go.transform.position = m_Model.position;
            go.transform.localScale = Vector3.one;
            ResearchIcon icon = go.GetComponent<ResearchIcon>();
            icon.setValue( value );
            // Only icons spawned within 3 units of the Earth's position are added to the research
            // list.
            if( Vector3.Distance( go.transform.position, GameManager.instance.m_Earth.transform.position ) < 3.0f )
                GameManager.instance.m_ResearchList.Add( icon );

            m_isResearch = true;

            // For the first three drops, the tutorial touch hint follows the icon, and the count
            // is saved to PlayerPrefs.
            if( GameManager.instance.m_TutoCount[1] < 3 )
            {
                GameManager.instance.m_Touchs[1].gameObject.SetActive( true );
                GameManager.instance.m_Touchs[1].setTarget( go.transform );
                GameManager.instance.m_TutoCount[1]++;
                PlayerPrefs.SetInt( "Tuto1", GameManager.instance.m_TutoCount[1] );
            }
        }
    }
}
