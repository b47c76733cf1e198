using UnityEngine;

public class Point : MonoBehaviour {
    public GraphLine m_Line;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setLine(Transform target)
    {
        m_Line.LookAt(target);
    }
}
