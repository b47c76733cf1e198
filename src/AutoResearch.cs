/*
 * Steers this object toward the nearest research icon and collects it on contact. While the game
 * is unpaused and m_ResearchList is non-empty, Update picks a target when none is held, then turns
 * toward it at a capped rate and moves forward. OnTriggerEnter awards the icon's value and clears
 * the target, so the next frame picks again.
 */
using System;
using UnityEngine;

public class AutoResearch : MonoBehaviour
{
    Transform m_Target;
    private float m_Speed = 2f;
	public float m_Angle;

    void Start()
    {


    }

    void Update()
    {
        if ( GameManager.instance.m_isPause )
            return;
        if ( GameManager.instance.m_ResearchList.Count > 0 )
        {
            if ( m_Target == null )
            {
                m_Target = lowDistanceResearchPoint();
            }

            m_Angle = 360.0f;


            // max rotation this frame
            float maxDegreesDelta = m_Angle * Time.deltaTime * GameManager.instance.m_SpeedTrigger;

            // A target at its parent's origin is steered toward through its Enemy component's
            // m_Model.
            Transform _Target = m_Target.localPosition.Equals(Vector3.zero) ? m_Target.GetComponent<Enemy>().m_Model : m_Target;

            // calculate direction to target
            var targetDir = (_Target.position - transform.position);

            targetDir.Normalize();
            float angle = Mathf.Acos(Vector3.Dot(targetDir, transform.forward)) * Mathf.Rad2Deg;
            if ( angle > 0.1f )
            {
                // calculate interpolation parameter
                var param = Mathf.InverseLerp(0.0f, angle, maxDegreesDelta);

                if ( param < 1.0f )
                {
                    // slerp is interpolation based on spherical coordinate system
                    transform.forward = Vector3.Slerp( transform.forward, targetDir, param );
                }
                else
                {
                    // look straight at target
                    transform.forward = targetDir;
                }
            }

            // move forward

            float moveDistance = m_Speed * Time.deltaTime;
            if ( moveDistance > 0.0f )
            {
                transform.Translate( 0.0f, 0.0f, moveDistance * GameManager.instance.m_SpeedTrigger );
            }

        }
    }

    public void OnTriggerEnter( Collider other )
    {
        if ( other.tag.Equals( "ResearchIcon" ) )
        {
            GameManager.instance.getResearchPoint( other.GetComponent<ResearchIcon>().m_Value );

            other.transform.SendMessage( "OnClick" );
            GameManager.instance.m_Touchs[1].gameObject.SetActive( false );
            m_Target = null;
        }
    }

    public Transform lowDistanceResearchPoint()
    {
        int _lowIndex = 0;
        // The best distance starts at 100, so if every icon is farther than 100, index 0 is
        // returned; Update calls this only when the list is non-empty.
        float _lowdistance = 100;

        for ( int i = 0; i < GameManager.instance.m_ResearchList.Count; i++ )
        {
            float distance = Vector3.Distance( transform.position, GameManager.instance.m_ResearchList[i].transform.position );
            if ( _lowdistance > distance )
            {
                _lowIndex = i;
                _lowdistance = distance;
            }
        }
        return GameManager.instance.m_ResearchList[_lowIndex].transform;
    }



}
