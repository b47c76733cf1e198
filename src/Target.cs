/*
 * Moves this object onto a target's position every frame. Once the target is gone or inactive, or
 * CrashMissile is called, the object releases itself through OPManager, but only while it is still
 * active itself.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    private Transform m_Target;

    void Update()
    {
        if (m_Target == null || !m_Target.gameObject.activeInHierarchy)
        {
            CrashMissile();
            return;
        }
        transform.position = m_Target.position;
    }

    public void setTarget(Transform target)
    {
        m_Target = target;
        transform.position = target.position;
    }

    public void CrashMissile()
    {
        if (gameObject.activeSelf)
        {
            OPManager.Release<Target>(gameObject);
        }
    }
}
