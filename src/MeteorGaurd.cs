/*
 * Runs a defence turret whose sphere trigger collects meteors, UFOs, battleships, monsters and
 * slimes into a target list. While that list is non-empty, Update starts LaunchLaser every 0.5 s
 * divided by game speed. LaunchLaser sends fighters at UFOs and battleships and robots at
 * monsters, up to upgrade-based caps, then fires AA lasers at non-monster targets. The range
 * renderer blinks while targets are present. removeList drops a target and restores the idle look
 * once the list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeteorGaurd : MonoBehaviour
{
	private float m_fAutoAttackTime = 0f;

	public MeshRenderer m_Range;
	public Transform m_Billboard;

	public Material[] m_RangeMaterial;

	private float m_fRangeBlink;
	private bool m_isBlink;
	
	public SphereCollider	m_RangeCollider;
	private List<Transform> m_TargetList = new List<Transform> ();

	private void Awake()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if( GameManager.instance.m_isPause )
			return;

		if( m_TargetList.Count > 0 )
		{
			m_fAutoAttackTime += Time.deltaTime;
			if( m_fAutoAttackTime > 0.5f / GameManager.instance.m_SpeedTrigger )
			{
				AudioManager.Instance.PlayOneShot("es_aalaser_fire");
				StartCoroutine("LaunchLaser");
				m_fAutoAttackTime = 0f;
			}
		}

		 m_Billboard.LookAt( GameManager.instance.m_MainCamera.position );

		// Blink cycle: shown up to 0.5 s, hidden from 0.5 to 1.0 s, then the timer restarts. Exact
		// values of 0.5 and 1.0 fall to the shown branch.
		if( m_isBlink )
		{
			m_fRangeBlink += Time.deltaTime;
			if( m_fRangeBlink > 0.5f && m_fRangeBlink < 1.0f )
			{
				m_Range.gameObject.SetActive( false );
			}
			else
			if( m_fRangeBlink > 1.0f )
			{
				m_fRangeBlink = 0f;
			}
			else
			{
				m_Range.gameObject.SetActive( true );
			}
		}


	}



	private IEnumerator LaunchLaser()
	{
		// Each cap is upgrade level plus one, so level 0 still allows one fighter, one robot and
		// one laser.
		int MaxFighter = GameManager.instance.getUpgradeLevel ("ADD_SPACESHIP") + 1;
		int MaxRobot = GameManager.instance.getUpgradeLevel ("ADD_ROBOT") + 1;
		int MaxAALaser = GameManager.instance.getUpgradeLevel ("ADD_AA") + 1;
		int LaserCount = 0;
		for( int i = 0; i < m_TargetList.Count; i++ )
		{
			if( GameManager.instance.m_isSpaceFighterOn )
			{
				if( MaxFighter > GameManager.instance.m_LuanchSpaceFighterList.Count )
				{
					if( m_TargetList[i].name.Contains("UFO") )
					{
						// Fighters get the target's first child, because SpaceFighter reads its
						// enemy from its target's parent.
						GameManager.instance.LaunchSpaceFighter( m_TargetList[i].transform.GetChild(0) );
					}
					if( m_TargetList[i].name.Contains("AlienBattleShip") )
					{
						GameManager.instance.LaunchSpaceFighter( m_TargetList[i].transform.GetChild(0) );
					}
				}
			}
			if( GameManager.instance.m_isRobotOn )
			{
				if( MaxRobot > GameManager.instance.m_LuanchRobotList.Count )
				{
					if( m_TargetList[i].name.Contains("Monster") )
					{
						GameManager.instance.LaunchRobot( m_TargetList[i].transform );
					}
				}
			}

		}

		for( int i = 0; i < m_TargetList.Count; i++ )
		{
			// Entries whose objects were destroyed are removed in place, and stepping i back keeps
			// the next entry from being skipped.
			if( m_TargetList[i] == null )
			{
				m_TargetList.RemoveAt(i);
				i--;
				continue;
			}

			if( m_TargetList[i].name.Contains("Monster") == false )
                {
				if( MaxAALaser > LaserCount )
				{
					LaunchAALaser( m_TargetList[i] );
					LaserCount++;
				}
               }
			// Lasers are spaced 0.1 s apart, with one wait per list entry whether or not a laser
			// fired.
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void OnTriggerEnter( Collider other )
	{
		if( other.tag == "Meteor" || other.tag == "UFO" || other.tag == "AlienBattleShip" ||  other.tag.Equals( "Monster" ) || other.tag.Equals( "Slime" ) )
		{
			if( !m_TargetList.Contains( other.transform ) )
				m_TargetList.Add( other.transform );

			m_Range.material = m_RangeMaterial[1];
			m_fRangeBlink = 0f;
			m_isBlink = true;
		}
	}

	private void LaunchAALaser( Transform target )
	{
		GameObject go = OPManager.getGameObject<AALaser> ();
		go.transform.parent = transform.parent;
		go.GetComponent<AALaser> ().setTarget (target);
		go.transform.localPosition = transform.localPosition;
		go.transform.localScale = new Vector3(1f, 1f, 0f);
	}

	public void removeList( Transform target )
	{
		if( m_TargetList.Contains( target ) )
			m_TargetList.Remove( target );

		if( m_TargetList.Count == 0 )
		{
			m_Range.material = m_RangeMaterial[0];
			m_isBlink = false;
			m_Range.gameObject.SetActive( true );
		}
	}

	public void setRange( int level )
	{
		// Level 3 gives radius 13 and a billboard scale of 1.3, keeping the drawn range matched to
		// the collider.
		m_RangeCollider.radius = 10 + level;
		float scale = m_RangeCollider.radius / 10f;
		m_Billboard.localScale = new Vector3( scale, scale, scale );
	}


}
