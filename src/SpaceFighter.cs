/*
 * Flies a pooled space fighter that homes on its target, a child transform of a UFO or battleship.
 * On trigger contact with such an enemy, it reparents under the enemy's first child and registers
 * as that enemy's m_SpaceFighter. From then on it circles the enemy by spinning about X and deals
 * culcDamage every 0.1 s scaled by game speed. Once the enemy is gone or destroyed, DestroyObject
 * moves it back under the game root, drops it from the launched list and releases it after 0.7 s.
 */
using UnityEngine;
using System.Collections;

public class SpaceFighter : MonoBehaviour 
{

	private float m_Speed 		= 	0.4f;

	public Transform m_Target;
	public GameObject m_AttackObject;

	private float m_AliveTime;

	private float m_AttackDelay;
	private bool m_isAttack;

	public Transform m_Model;

	private float m_RotationX;
	private float m_RotationY;

	private int m_AttackCount;

	private void OnEnable()
	{
        m_Speed = 0.4f;

		m_Model.localPosition = Vector3.zero;
		m_Model.localEulerAngles = Vector3.zero;
		// A reused fighter starts at its parent's origin with its model offset cleared.
		transform.localPosition = Vector3.zero;

		m_isAttack = false;
		m_RotationX = 0f;
        m_RotationY = Random.Range(0, 360);
		m_AliveTime = 0;

		m_AttackObject.SetActive( false );
		m_AttackCount = 0;

		if( m_Target != null )
			AudioManager.Instance.PlayOneShot("es_fighter_sally");
	}

	private void Update () 
	{
		if ( GameManager.instance.m_isPause )
            return;

		// The enemy component lives on the target's parent, not on the target itself.
		if( m_Target == null || m_Target.parent.GetComponent<Enemy>().isDestroy )
		{
			StartCoroutine( DestroyObject() );
			return;
		}
		else
		if( !m_isAttack )
			TargetToRot();	
		else
			if( m_Target.parent.GetComponent< Enemy>().isDestroy )
				return;


		m_AliveTime += Time.deltaTime;

		
		if( m_isAttack )
		{
			m_AttackObject.SetActive( true );
			m_Model.LookAt( m_Target );
			transform.LookAt( m_Target );

			m_AttackCount++;
			// The fire sound plays on every tenth attacking frame rather than on each hit.
			if( m_AttackCount > 9 )
			{
				m_AttackCount = 0;
				AudioManager.Instance.PlayOneShot("es_fighter_fire");
			}

			// One full turn per second at speed 1. Each completed turn picks a new random Y, so
			// the orbit path changes.
			m_RotationX += (360) * Time.deltaTime * GameManager.instance.m_SpeedTrigger;
			if( m_RotationX >= 360f ) 
			{
				m_RotationX -= 360;
                        m_RotationY = Random.Range(0, 360);
			}
			Vector3 rot = new Vector3( m_RotationX, m_RotationY, 0 );
			transform.localEulerAngles = rot;

			m_AttackDelay += Time.deltaTime;
			if( m_AttackDelay > ( 0.1f / GameManager.instance.m_SpeedTrigger ) && m_Target != null )
			{
				m_AttackDelay = 0f;
				if( m_Target.parent.tag == "UFO" )
				{
					m_Target.parent.GetComponent< UFO >().Attacked (  culcDamage( m_Target.parent.tag ) );
				}
				else
				if( m_Target.parent.tag == "AlienBattleShip" )
				{
					m_Target.parent.GetComponent< AlienBattleShip >().Attacked (  culcDamage( m_Target.parent.tag ) );
				}
				else
				if( m_Target.parent.tag == "Monster" )
				{
					m_Target.parent.GetComponent< Monster >().Attacked ( culcDamage( m_Target.parent.tag ) );
				}
			}
		}
	}

	private void TargetToRot()
	{
		float angle = 180;
		float dt = angle * Time.deltaTime * GameManager.instance.m_SpeedTrigger;
		Vector3 dir =  m_Target.position - transform.position;
		dir.Normalize();
		 float c = Mathf.Acos(Vector3.Dot(dir, transform.forward)) * Mathf.Rad2Deg;

		if (c > 0.1f)
		{
			float d = Mathf.InverseLerp(0f, c, dt);

			if (d >= 1)
			{
				transform.forward = dir;
			}
			else
			{
				transform.forward = Vector3.Slerp(transform.forward, dir, d);
			}
		}

		if( m_Speed > 0 && m_Speed < 0.9f )
			m_Speed += 0.01f * GameManager.instance.m_SpeedTrigger;

		float veloc = m_Speed * Time.deltaTime;
		if (veloc > 0)
		{
			transform.Translate(0, 0, veloc * GameManager.instance.m_SpeedTrigger);
		}
	}

	public void setTarget( Transform target )
	{
		m_Target = target.transform;
	}

	public void OnTriggerEnter( Collider other )
	{
		if( other.tag.Equals("AlienBattleShip" ) || other.tag.Equals( "UFO" ) )
		{
			transform.parent = other.transform.GetChild(0);
			other.GetComponent< Enemy >().m_SpaceFighter = transform;

			Vector3 pos = m_Model.localPosition;
			// Lifting the model 2 units above its parent puts the spinning orbit around the enemy.
			pos.y = 2;
			m_Model.localPosition = pos;

			transform.localPosition = Vector3.zero;
			m_isAttack = true;
		}
	}

	public float culcDamage( string tag ) 
	{
		float Damage = 0f;
		switch( tag )
        {
        case "UFO":
                 Damage =  3 * GameManager.instance.getUpgradeLevel("ATK_SPACESHIP") * ( 1f + GameManager.instance.getResearchLevel("ALIEN") * 0.2f );
        break;
        case "AlienBattleShip":
                 Damage =  2 * GameManager.instance.getUpgradeLevel("ATK_SPACESHIP") * ( 1f + GameManager.instance.getResearchLevel("SPACEIRON") * 0.2f + GameManager.instance.getResearchLevel("SPACETECH") * 0.2f );
        break;
        case "Monster":
                 Damage =  1 * GameManager.instance.getUpgradeLevel("ATK_SPACESHIP") * ( 1f + GameManager.instance.getResearchLevel("ALIEN") * 0.1f + GameManager.instance.getResearchLevel("SPACEIRON") * 0.1f + GameManager.instance.getResearchLevel("SPACETECH") * 0.1f );
        break;
        }
        // Hits land every 0.1 s at speed 1, so dividing by 10 spreads the formula over a second.
        // For a UFO with ATK_SPACESHIP 2 and ALIEN 1, that is 3 × 2 × 1.2 / 10 = 0.72 a hit, or
        // 7.2 a second. ATK_SPACESHIP 0 deals nothing.
        return  Damage / 10f;
	}

	private IEnumerator DestroyObject()
	{
		m_Target = null;
		transform.parent = GameManager.instance.m_Root;
		GameManager.instance.m_LuanchSpaceFighterList.Remove( this );
		yield return new WaitForSeconds( 0.7f );
		// The model's lift is undone only after the wait, just before release.
		Vector3 pos = m_Model.localPosition;
		pos.y = 0;
		m_Model.localPosition = pos;
		OPManager.Release< SpaceFighter> ( gameObject );
	}
}
