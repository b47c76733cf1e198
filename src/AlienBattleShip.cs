/*
 * Drives a pooled enemy battleship. While it is alive, it spins about a fixed random axis and
 * triggers the game-wide battleship attack on a timer scaled by game speed. Attacked counts the
 * kill and calls ObjectDestroy. ObjectDestroy frees an attached space fighter, reports the kill
 * and drops a research icon. It then runs DestroyObject, which shows the spark for 0.7 s before
 * returning the object to the pool.
 */
using UnityEngine;
using System.Collections;

public class AlienBattleShip : Enemy
{
	private float m_RotationX;
	private float m_RotationY;
	private int m_Direction;

	private float m_AttackNeedTime = 5f;
	private float m_AttackTime;

	public bool m_isSpaceFighter;

	private void OnEnable()
	{
		// m_isDestroy is still true only when the object comes back from the pool after a kill, so
		// the move sound is skipped on the very first enable.
		if( m_isDestroy )
			AudioManager.Instance.PlayOneShot("es_warship_move");

		 m_RotationY = Random.Range( 0, 360 );
		 m_Direction = ( Random.Range(0,2) == 0 )? 1 : -1;

		 m_MaxHp = GameManager.instance.getAlienBattleShipHp();
		m_NowHp = m_MaxHp;

		m_isDestroy = false;

		m_AttackTime = 0f;

		m_isSpaceFighter = false;

		m_isResearch = false;
		
		m_isTargetObject = false;
	}

	private void Update()
	{
		if ( GameManager.instance.m_isPause )
            return;
            
		// Catches HP set to zero without going through Attacked, such as through SetHpZero, which
		// skips the destroy-count increment. The 0.1 keeps HP positive afterwards.
		if( m_NowHp <= 0 && !m_isDestroy )
       	{
			ObjectDestroy();
       	    m_NowHp = 0.1f;
        }

		if( !m_isDestroy )
		{
			// Advances 0.1–0.5 degrees per frame, not per second, in the direction picked on
			// enable.
			m_RotationX += Random.Range( 0.1f, 0.5f ) *  m_Direction * GameManager.instance.m_SpeedTrigger;
			Vector3 Target = new Vector3( m_RotationX, m_RotationY, 0 );
			transform.localEulerAngles = Target;
		}

		m_AttackTime += Time.deltaTime;
		// With m_AttackNeedTime 5 and m_SpeedTrigger 2, an attack fires every 2.5 s.
		if( m_AttackTime > ( m_AttackNeedTime / GameManager.instance.m_SpeedTrigger ) && !m_isDestroy )
        {
			AudioManager.Instance.PlayOneShot("es_warship_fire");
            m_AttackTime = 0f;
            GameManager.instance.AlienBattleShipAttack();
        }


	}

	public void ObjectDestroy()
	{
		if( m_SpaceFighter != null )
		{
			m_SpaceFighter.parent = GameManager.instance.m_Root;
			m_SpaceFighter.GetComponent< SpaceFighter >().m_Target = null;
			m_SpaceFighter = null;
		}
		ServerManager.instance.AchieveDestroyBattleShip( (int)GameManager.instance.m_Earth.m_BattleShipDestroyCount );
		GameManager.instance.isEvent( Earth.BATTLESHIP_DESTROY, GameManager.instance.m_Earth.m_BattleShipDestroyCount, 0f );
		CreateResearchIcon( 3 );
		StartCoroutine( DestroyObject() );
	}

	private IEnumerator DestroyObject()
	{
		RemoveList();
		m_isDestroy = true;
		m_Spark.SetActive( true );
		m_Model.gameObject.SetActive( false );
		GameManager.instance.removeGaurdList( transform );
		GameManager.instance.checkUseSpaceFighter();
		m_isTargetObject = false;
		yield return new WaitForSeconds ( 0.7f );
		m_Spark.SetActive( false );
		m_Model.gameObject.SetActive( true );

		OPManager.Release< AlienBattleShip > ( gameObject );
	}

	public float Attacked( float damage )
    {
        if( m_NowHp > 0 )
        {
            m_NowHp -= damage;
            if( m_NowHp <= 0 )
            {
                GameManager.instance.m_Earth.m_BattleShipDestroyCount++;
                ObjectDestroy();
            }
        }
        return m_NowHp;
    }

}
