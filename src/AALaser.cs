/*
 * Draws a beam from this object to a target and damages enemies through trigger hits. setTarget
 * aims the beam and stretches it along z to reach the target. Update keeps it aimed and stretched
 * each frame while it narrows the child mesh toward zero. A hit damages the struck enemy's
 * component, spawns an explosion and starts DestroyObject, which collapses the beam after a delay
 * and hands it to OPManager.Release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AALaser : MonoBehaviour {
    public Transform m_Target;
    public GameObject m_Explosion;
    public Transform m_LastPosition;
    public Target m_TargetObject;


    /// <summary>
    /// Aim offset added to the look rotation; only its x component is ever set.
    /// </summary>
    Vector3 m_RandomRotation = Vector3.zero;

    void OnEnable()
    {
        // Resets the beam to zero length and the child to a 0.15 width, the same state
        // DestroyObject leaves before release.
        Vector3 _scale = transform.localScale;
        _scale.z = 0;
        transform.localScale = _scale;

        _scale = transform.GetChild(0).localScale;
        _scale.x = 0.15f;
        _scale.z = 0.15f;
        transform.GetChild(0).localScale = _scale;

        // The integer overload of Random.Range excludes its maximum, so the tilt is a whole degree
        // from -3 to 2.
        m_RandomRotation.x = UnityEngine.Random.Range(-3, 3);
    }

    void Update()
    {
        
        if (m_Target == null)
        {
            OPManager.Release<AALaser>(gameObject);
        }
        else
        {
            // A target at its parent's local origin is aimed at through its first child instead;
            // the distance below falls back the same way.
            if (m_Target.localPosition == Vector3.zero)
            {
                transform.LookAt(m_Target.GetChild(0));
            }
            else
            {
                transform.LookAt(m_Target);
            }

            Vector3 _Rotation = transform.localEulerAngles;
            _Rotation += m_RandomRotation;
            transform.localEulerAngles = _Rotation;

            float _Distance = Vector3.Distance(transform.localPosition, m_Target.localPosition);
            if (_Distance == 0)
            {
                _Distance = Vector3.Distance(transform.localPosition, m_Target.GetChild(0).localPosition);
            }
            Vector3 _Scale = transform.localScale;
            // The z-scale is a tenth of the distance, so a target 25 units away gives 2.5.
            _Scale.z = _Distance / 10.0f;
            transform.localScale = _Scale;

            _Scale = transform.GetChild(0).localScale;
            // The child narrows by 0.007 per frame times the speed multiplier and is clamped at
            // zero, so from 0.15 at multiplier 1 it reaches zero after 22 frames.
            _Scale.x -= 0.007f * GameManager.instance.m_SpeedTrigger;
            if (_Scale.x < 0)
                _Scale.x = 0;
            _Scale.z -= 0.007f * GameManager.instance.m_SpeedTrigger;
            if (_Scale.z < 0)
                _Scale.z = 0;
            transform.GetChild(0).localScale = _Scale;
        }
    }

    public void setExplosion()
    {
        GameObject _Explosion = Instantiate( m_Explosion ) as GameObject;
        _Explosion.transform.position = m_LastPosition.position;
        _Explosion.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
    }

    public void setTarget( Transform target)
    {
       
        m_Target = target.transform;
        transform.LookAt(m_Target);
        
        float _Distance = Vector3.Distance(transform.localPosition, m_Target.localPosition);
        if (_Distance == 0)
        {
            _Distance = Vector3.Distance(transform.localPosition, m_Target.GetChild(0).localPosition);
        }
        Vector3 _Scale = transform.localScale;
        _Scale.z = _Distance / 10.0f;
        transform.localScale = _Scale;
        
    }

    public void OnTriggerEnter( Collider other )
    {
        // Each recognised enemy tag damages that enemy, spawns an explosion and schedules release;
        // any other collider only schedules release.
        if ( other.tag == "Meteor" )
        {
            StartCoroutine( DestroyObject() );
            other.GetComponent<Meteor>().Attacked( culcDamage(other.tag) );
            setExplosion();
        }
        else if ( other.tag == "UFO" )
        {
            StartCoroutine( DestroyObject() );
            other.GetComponent<UFO>().Attacked( culcDamage(other.tag) );
            setExplosion();
        }
        else if ( other.tag == "AlienBattleShip" )
        {
            StartCoroutine( DestroyObject() );
            other.GetComponent<AlienBattleShip>().Attacked( culcDamage(other.tag) );
            setExplosion();
        }
        else if ( other.tag.Equals( "Slime" ) )
        {
            StartCoroutine( DestroyObject() );
            other.GetComponent<Slime>().Attacked( culcDamage(other.tag), false );
            setExplosion();
        }
        else
        {
            StartCoroutine( DestroyObject() );
        }
    }

    /// <summary>
    /// Damage is 0.1 per ATK_AA upgrade level, raised by 20% per level of the matching research.
    /// Level 5 against a Meteor with METEORITE level 2 gives 0.5 * 1.4 = 0.7. AlienBattleShip adds
    /// both the SPACEIRON and SPACETECH bonuses, and a tag with no case, such as Slime, yields 0.
    /// </summary>
    public float culcDamage(string tag)
    {
        float result = 0;

        switch (tag)
        {
            case "Meteor":
                result = GameManager.instance.getUpgradeLevel("ATK_AA") * 0.1f * (1f + GameManager.instance.getResearchLevel("METEORITE") * 0.2f);
                break;
            case "UFO":
                result = GameManager.instance.getUpgradeLevel("ATK_AA") * 0.1f * (1f + GameManager.instance.getResearchLevel("ALIEN") * 0.2f);
                break;
            case "AlienBattleShip":
                result = GameManager.instance.getUpgradeLevel("ATK_AA") * 0.1f * (1f + GameManager.instance.getResearchLevel("SPACEIRON") * 0.2f + GameManager.instance.getResearchLevel("SPACETECH") * 0.2f);
                break;
        }

        return result;
    }

    IEnumerator DestroyObject()
    {
        // The 0.3 second delay shrinks as the speed multiplier grows, so at multiplier 2 it is
        // 0.15 seconds.
        yield return new WaitForSeconds( 0.3f / GameManager.instance.m_SpeedTrigger );
        if ( m_TargetObject != null )
        {
            m_TargetObject.CrashMissile();
        }

        Vector3 _Scale = transform.localScale;
        _Scale.z = 0;
        transform.localScale = _Scale;

        _Scale = transform.GetChild(0).localScale;
        _Scale.x = 0.15f;
        if (_Scale.x < 0)
            _Scale.x = 0;
        _Scale.z = 0.15f;
        if (_Scale.z < 0)
            _Scale.z = 0;
        transform.GetChild(0).localScale = _Scale;

        OPManager.Release<AALaser>(gameObject);
    }

}
