/*
 * Spins the cloud by a random 0.5 to 1 degree per frame, scaled by the speed multiplier, and tints
 * it from Earth's population.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float m_Time;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if ( GameManager.instance.m_isPause )
            return;
        Vector3 _Rotation = transform.localEulerAngles;
        _Rotation.y += Random.Range(0.5f,1) * GameManager.instance.m_SpeedTrigger;
        transform.localEulerAngles = _Rotation;

        m_Time += Time.deltaTime;
        m_Time = m_Time % 1f;
        // Alpha runs from 1 to 0.5 and back to 1 over each second.
        float _TimeFloat = Mathf.Abs(0.5f - m_Time) + 0.5f;
        float _AlphaFloat = GameManager.instance.m_Earth.m_Population / 1000000 / 5000f;
        transform.renderer.materials[0].color = new Color(1f, _AlphaFloat, _AlphaFloat, _TimeFloat);
	}
}
