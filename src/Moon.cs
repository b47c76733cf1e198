/*
 * Sets the orbit angle from the current day at 13 degrees per day. While unpaused, it advances
 * that angle 13 degrees every 5 seconds and spins the moon child a full turn every 135 seconds.
 */
using UnityEngine;

public class Moon : MonoBehaviour
{
    public Transform m_Moon;
	// Use this for initialization
	void Start ()
    {
        int day = GameManager.instance.m_Earth.getDay();
        Vector3 local = transform.localEulerAngles;
        local.z = 13 * day;
        transform.localEulerAngles = local; 
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (GameManager.instance.m_isPause)
            return;

        Vector3 local = transform.localEulerAngles;
        local.z += Time.deltaTime * 13.0f / 5.0f;
        transform.localEulerAngles = local;

        Vector3 local2 = m_Moon.localEulerAngles;
        local2.z += Time.deltaTime*360.0f / 135.0f;
        m_Moon.localEulerAngles = local2;
	}
}
