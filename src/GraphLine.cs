/*
 * Turns a segment toward the next point and sets its sprite's x scale to half the distance from
 * the parent point, plus 0.2.
 */
using UnityEngine;

public class GraphLine : MonoBehaviour {
    public Transform m_LineSprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LookAt(Transform target)
    {
        transform.LookAt(target);
        float tempDistance = Vector3.Distance(target.localPosition, transform.parent.localPosition);
        Vector3 tempVector = m_LineSprite.localScale;
        
        tempVector.x = (tempDistance / 2) + 0.2f;

        m_LineSprite.localScale = tempVector;
    }
}
