using UnityEngine;

public class TestLight : MonoBehaviour {
    public Transform m_Earth;

	// Use this for initialization
	void Start () {
	}

    
	
	// Update is called once per frame
	void LateUpdate ()
    {
        transform.localEulerAngles = m_Earth.localEulerAngles;
    }
}
