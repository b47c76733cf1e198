/*
 * Moves a pooled homing missile in two phases. For its first 0.6 s it drifts in a random direction
 * chosen on enable. After that, TargetToRot turns it toward the target at a capped rate while its
 * speed ramps up. If the target is gone or destroyed, or the enemy list is empty, it runs
 * DestroyObject. When it touches a tagged enemy, it applies culcDamage through that enemy's
 * Attacked, spawns an explosion and notifies m_TargetObject before returning to the pool.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour
{
	private float m_Speed = 0.6f;
	public Transform m_Target;

	private bool m_isFirstMove;
	private Vector3 m_FirstDirection;
	private float m_FirstMoveTime;

	private float m_Angle;
	private bool m_isCrash;

	public GameObject m_Explosion;

	public ParticleEmitter m_Particle;
	public GameObject m_Model;

	public Target m_TargetObject;



    private void OnEnable()
	{
        // Each Euler angle is a random whole number of degrees from 0 to 359, used both as the
        // drift heading and as the fixed rotation during the first phase.
        m_FirstDirection = new Vector3( Random.Range(0,360), Random.Range(0,360), Random.Range(0,360) );

		m_Speed = 0.6f;
		m_isFirstMove = false;
		m_FirstMoveTime = 0f;
		m_Model.SetActive( true );
		m_isCrash = false;
	}

	private void Update ()
	{
		 if ( GameManager.instance.m_isPause )
            return;

		if( m_Target == null || m_Target.GetComponent< Enemy >().isDestroy || GameManager.instance.m_EnemyList.Count == 0 )
			StartCoroutine( DestroyObject() );
		else
		if( m_isFirstMove ) 
		{
			TargetToRot();
		}
		else
		{
			Vector3 Pos = transform.position;
			if( m_FirstMoveTime > 0.6f )
			{
				m_isFirstMove = true;
			}

			if( m_FirstMoveTime == 0 )
			{
				 Transform target = (m_Target.localPosition.Equals( Vector3.zero ))?  m_Target : m_Target.GetComponent<Enemy>().m_Model;
                        m_Angle = Vector3.Angle( transform.position, target.position );
                        Vector3 targetPos = target.position;
                        Pos = (targetPos - Pos).normalized;
			}

			m_FirstMoveTime += Time.deltaTime;

			Vector3 rot = m_FirstDirection;
			// Shifting each axis to −180..179 and dividing by 180 gives a vector with components
			// in −1..1.
			rot.x -= 180f;
			rot.y -= 180f;
			rot.z -= 180f;

			// Translate defaults to the missile's own space, so it moves 0.7 units per second
			// along the normalized difference between that vector and its current position.
			transform.Translate( ( rot / 180 - transform.position ).normalized * 0.7f * Time.deltaTime); 
			transform.localEulerAngles = m_FirstDirection;
		}
	}

	private void TargetToRot()
	{
		 m_Angle = 180;
		// The turn budget is 180 degrees per second times game speed, which is 3 degrees a frame
		// at 60 fps and speed 1.
		float dt = m_Angle * Time.deltaTime * GameManager.instance.m_SpeedTrigger;
		Transform target = (m_Target.localPosition.Equals( Vector3.zero ))? m_Target.GetComponent<Enemy>().m_Model : m_Target;
		 Vector3 dir = target.position - transform.position;
		dir.Normalize();
		 float c = Mathf.Acos(Vector3.Dot(dir, transform.forward)) * Mathf.Rad2Deg;

		if (c > 0.1f)
		{
			// d is the share of the remaining angle c that this frame may cover. With dt 3 and c
			// 30, d is 0.1, so it slerps a tenth of the way. Once dt reaches c, d clamps to 1 and
			// the missile points straight at the target.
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

		// Speed grows by 0.01 per frame until it passes 0.9. A crash sets it to 0, which stops
		// both the ramp and the forward move.
		if( m_Speed > 0 && m_Speed < 0.9f )
			m_Speed += 0.01f;

		float veloc = m_Speed * Time.deltaTime;
		if (veloc > 0)
		{
			transform.Translate(0, 0, veloc * GameManager.instance.m_SpeedTrigger);
		}
	}

	public void setTarget( Transform target )
	{
        m_Target = target;
		AudioManager.Instance.PlayOneShot("es_missile_fire");
	}

	public void OnTriggerEnter( Collider other )
	{
		// Blocks a second hit during the 3 s before the missile is released.
		if( m_isCrash )
			return;

		if( other.tag == "Meteor" )
		{
			StartCoroutine( DestroyObject() );
			other.GetComponent< Meteor > ().Attacked( culcDamage( other.tag ) );
			m_Speed = 0f;
			setExplosion();
			m_isCrash = true;
			AudioManager.Instance.PlayOneShot("es_missile_hit");
			if( m_TargetObject != null )
				m_TargetObject.CrashMissile();
		}
		else
		if( other.tag == "UFO" )
		{
			StartCoroutine( DestroyObject() );
			other.GetComponent< UFO > ().Attacked ( culcDamage( other.tag ) );
			m_Speed = 0f;
			setExplosion();
			m_isCrash = true;
			AudioManager.Instance.PlayOneShot("es_missile_hit");
			if( m_TargetObject != null )
				m_TargetObject.CrashMissile();
		}
		else
		if( other.tag == "Slime" )
		{
			StartCoroutine( DestroyObject() );
			other.GetComponent< Slime > ().Attacked ( culcDamage( other.tag ), true );
			m_Speed = 0f;
			setExplosion();
			m_isCrash = true;
			AudioManager.Instance.PlayOneShot("es_missile_hit");
			if( m_TargetObject != null )
				m_TargetObject.CrashMissile();
		}
		else
		if( other.tag == "AlienBattleShip" )
		{
			StartCoroutine( DestroyObject() );
			other.GetComponent< AlienBattleShip > ().Attacked ( culcDamage( other.tag ) );
			m_Speed = 0f;
			setExplosion();
			m_isCrash = true;
			AudioManager.Instance.PlayOneShot("es_missile_hit");
			if( m_TargetObject != null )
				m_TargetObject.CrashMissile();
		}
		else
		if( other.tag == "Monster" )
		{
			StartCoroutine( DestroyObject() );
			other.GetComponent< Monster > ().Attacked ( culcDamage( other.tag ) );
			m_Speed = 0f;
			setExplosion();
			m_isCrash = true;
			AudioManager.Instance.PlayOneShot("es_missile_hit");
			if( m_TargetObject != null )
				m_TargetObject.CrashMissile();
		}
	}

	public void setExplosion()
	{
		GameObject go = Instantiate( m_Explosion ) as GameObject;
		go.transform.position = transform.position;
		go.transform.localScale = new Vector3( 0.1f, 0.1f, 0.1f );
	}

	public float culcDamage( string tag )
	{
		float Damage = 0f;
		switch( tag )
		{
		case "Meteor":
       	 	       // Each formula is missile upgrade scaling times a research bonus for the enemy
       	 	       // type. For example, ATK_MISSILE 2 and METEORITE 1 give (1 + 1) × 1.2 = 2.4. An
       	 	       // unmatched tag returns 0.
       	 	       Damage =  ( 1 + GameManager.instance.getUpgradeLevel("ATK_MISSILE") * 0.5f ) * ( 1f + GameManager.instance.getResearchLevel("METEORITE") * 0.2f );
 	       break;
		case "UFO":
              	      Damage =  ( 1 + GameManager.instance.getUpgradeLevel("ATK_MISSILE") * 0.5f ) * ( 1f + GameManager.instance.getResearchLevel("ALIEN") * 0.2f );
              	 break;
		case "AlienBattleShip":
                    Damage =  ( 1 + GameManager.instance.getUpgradeLevel("ATK_MISSILE") * 0.5f ) * ( 1f + GameManager.instance.getResearchLevel("SPACEIRON") * 0.2f + GameManager.instance.getResearchLevel("SPACETECH") * 0.2f );
               break;
		case "Monster":
                  Damage =  ( 1 + GameManager.instance.getUpgradeLevel("ATK_MISSILE") * 0.5f ) * ( 1f + GameManager.instance.getResearchLevel("ALIEN") * 0.1f + GameManager.instance.getResearchLevel("SPACEIRON") * 0.1f + GameManager.instance.getResearchLevel("SPACETECH") * 0.1f );
               break;
		case "Slime":
                       Damage =  ( 1 + GameManager.instance.getUpgradeLevel("ATK_MISSILE") * 0.5f ) * ( 1f + GameManager.instance.getResearchLevel("ALIEN") * 0.2f + GameManager.instance.getResearchLevel("METEORITE") * 0.2f );
                break;
		}
		return Damage;
	}

	private IEnumerator DestroyObject()
	{
		// The model hides at once, but the object stays live for 3 s with emission off. Emission
		// is then turned back on so the pooled missile emits on its next use.
		m_Model.SetActive( false );
		m_Particle.emit = false;
		yield return new WaitForSeconds ( 3 );
		m_Particle.emit = true;
		OPManager.Release< Missile > ( gameObject );
	}
}
