/*
 * Steers a pooled robot that chases a monster across the planet, working in the monster's own
 * rotation angles. setTarget places the robot near the monster. Update rotates it the shorter way
 * round until trigger contact with the target switches it to attacking, after which it hits once
 * per second scaled by game speed. It runs DestroyObject when the target is gone or destroyed, or
 * when Attacked returns below zero.
 */
using UnityEngine;
using System.Collections;

public class Robot : MonoBehaviour 
{
	public Transform m_Target;

	private float m_AliveTime;

	private float m_AttackDelay;
	private bool m_isAttack;

	public Transform m_LookAt;
	public Animation m_Animation;

	private float m_RotationX;
	public float m_RotationY;
	public int m_Direction;
	public float m_TargetDirection = 1f;

	private void OnEnable()
	{
		m_AliveTime = 0f;
		m_LookAt.localEulerAngles = Vector3.zero;
		m_isAttack = false;
		m_RotationX = 0f;

		// The sortie sound plays only if a target was assigned before the object was enabled.
		if( m_Target != null )
			AudioManager.Instance.PlayOneShot("es_robot_sally");
	}

	private void Update()
	{
		if ( GameManager.instance.m_isPause )
            return;

		 if( m_Target == null || m_Target.GetComponent<Enemy>().isDestroy )
		 {
            StartCoroutine( DestroyObject() );
            return;
		 }

        if( !m_isAttack )
        {
            float angle = m_Target.GetComponent< Monster >().m_RotationX - m_RotationX;
            // The gap is folded into 0–360, and anything over 180 means the other way is shorter.
            // For example, a monster at 10 and a robot at 350 give −340 + 360 = 20, so the robot
            // steps forward.
            if( angle < 0 )
                angle += 360;
            if( angle > 360 )
                angle -=360;

            if( angle > 180 )
            {
                m_TargetDirection = -1;
            }
            else
            {
                m_TargetDirection = 1;
            }
            		
            
			m_LookAt.LookAt( m_Target.GetChild(0) );

	
			// Keeps only the yaw of the look-at rotation, plus 90 degrees, so the model turns
			// without tilting.
			Vector3 rot = m_LookAt.localEulerAngles;
				rot.x = 0; rot.z = 0; rot.y += 90;
			m_LookAt.localEulerAngles = rot; 

			m_RotationX += 0.5f * GameManager.instance.m_SpeedTrigger * m_TargetDirection;
			if( m_RotationX > 360 )
				m_RotationX -= 360; 

			Vector3 target = new Vector3(m_RotationX, m_RotationY, 0);
            
			transform.localEulerAngles = target;

			m_Animation.Play ("loop_run_funny");
		}

		if( m_isAttack )
		{
			m_AttackDelay += Time.deltaTime;
			if( m_AttackDelay > 1f / GameManager.instance.m_SpeedTrigger )
			{
				m_AttackDelay = 0f;
				float hp = m_Target.GetComponent< Monster >().Attacked( culcDamage() );
				if( hp < 0 )
				{
					StartCoroutine( DestroyObject() );
				}
				m_Animation.Play( ( Random.Range(0,2) > 0 )? "punch_hi_right" : "kick_jump_right" );
			}
		}
		m_AliveTime += Time.deltaTime;

	}

	public void setTarget( Transform target )
	{


            m_Target = target.transform;
            m_RotationY = target.GetComponent< Monster >().m_RotationY;
            m_Direction = target.GetComponent< Monster >().m_Direction;
            // Copies the monster's Y angle and direction, and starts within 90 degrees of it on X.
            m_RotationX = Random.Range( target.GetComponent< Monster >().m_RotationX - 90, target.GetComponent< Monster >().m_RotationX + 90 );

            Vector3 rot = new Vector3(m_RotationX, m_RotationY, 0);
            transform.localEulerAngles = rot; 

	}

	public void OnTriggerEnter( Collider other )
	{
		if( other.transform == m_Target )
			m_isAttack = true;
	}

	public void OnTriggerExit( Collider other )
	{
		if( other.transform == m_Target )
			m_isAttack = false;
	}

	public float culcDamage()
	{
		// Returns zero when ATK_ROBOT is 0. With ATK_ROBOT 2 and ALIEN 1, it is 5 × 2 × 1.1 = 11.
		return 5 * GameManager.instance.getUpgradeLevel("ATK_ROBOT") * ( 1f + GameManager.instance.getResearchLevel("ALIEN") * 0.1f + GameManager.instance.getResearchLevel("SPACEIRON") * 0.1f + GameManager.instance.getResearchLevel("SPACETECH") * 0.1f );
	}
	private IEnumerator DestroyObject()
	{
		// Leaving the launch list at once lets the turret send another robot during the 0.7 s
		// before release.
		GameManager.instance.m_LuanchRobotList.Remove( this );
		GameManager.instance.checkUseRobot();
		GameManager.instance.checkUseSpaceFighter();
		yield return new WaitForSeconds( 0.7f );
		OPManager.Release< Robot > ( gameObject );
	}

}
