/*
 * Pins this object to a target's position every frame, and deactivates it once the target is
 * destroyed or inactive in the hierarchy.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour
{
    private Transform m_Target;

    void Update()
    {
        if (m_Target == null || !m_Target.gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            return;
        }
        transform.position = m_Target.position;
    }

    public void setTarget(Transform target)
    {
        m_Target = target;
        transform.position = target.position;
    }
}
