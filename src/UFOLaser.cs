/*
 * Pooled laser beam stretched along its Z scale from a UFO toward a target. setTarget links it to
 * the UFO, sizes it to the target distance, reparents it to the root and starts a 1.2 second
 * coroutine that restores the child width and releases the beam. Each frame it re-aims, sweeps its
 * angle, thins the child after 0.8 seconds and trims its length to the Earth hit point. It is
 * released early if the target is gone or the UFO is destroyed.
 */
using UnityEngine;
using System.Collections;

public class UFOLaser : MonoBehaviour
{
    public Transform m_Target;
    private Vector3 m_Rotation;
    public UFO m_UFO;

    private float m_LifeTime;

    void OnEnable()
    {
        // The sweep offset starts at 30 degrees on every reuse.
        m_Rotation = new Vector3(30.0f, 0.0f, 0.0f);
        m_LifeTime = 0.0f;

        Vector3 temp = transform.localScale;
        temp.z = 0.0f;
        transform.localScale = temp;

        temp = transform.GetChild(0).localScale;
        temp.x = 0.15f;
        temp.z = 0.15f;
        transform.GetChild(0).localScale = temp;
    }

    void Update()
    {
        if (m_Target == null || m_UFO.isDestroy)
            OPManager.Release<UFOLaser>(this.gameObject);
        else
        {
            transform.LookAt(m_Target);
            // Adds a decaying X offset that starts at 30 degrees and drops by one each frame, so
            // the beam sweeps across the target and past it.
            transform.localEulerAngles += m_Rotation;
            m_Rotation.x -= 1.0f;

            m_LifeTime += Time.deltaTime;
            if (m_LifeTime >= 0.8f)
            {
                Vector3 scale = transform.GetChild(0).localScale;
                // From 0.15, shrinking by 0.007 per frame reaches zero after about 22 frames,
                // clamped at 0.
                scale.x -= 0.007f;
                if (scale.x < 0.0f)
                    scale.x = 0.0f;
                scale.z -= 0.007f;
                if (scale.z < 0.0f)
                    scale.z = 0.0f;
                transform.GetChild(0).localScale = scale;
            }

            RaycastHit[] info = Physics.RaycastAll(transform.position, transform.forward, float.PositiveInfinity);

            for (int i = 0; i < info.Length; i++)
            {
                if (info[i].collider.tag.Equals("Earth"))
                {
                    Vector3 temp = transform.localScale;
                    // Length is the hit distance divided by 1.5, so a hit at 3 units gives a Z
                    // scale of 2.
                    temp.z = info[i].distance / 1.5f;
                    transform.localScale = temp;
                    break;
                }
            }
        }
    }

    public void setTarget(Transform target, UFO ufo)
    {
        m_UFO = ufo;
        m_Target = target;
        transform.LookAt(m_Target);
        // The initial length is the full distance to the target; the first Update trims it to the
        // Earth hit point.
        float distance = Vector3.Distance(transform.position, m_Target.position);
        Vector3 scale = transform.localScale;
        scale.z = distance;
        transform.localScale = scale;
        transform.parent = GameManager.instance.m_Root;
        StartCoroutine("DestroyObject");
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Earth")
        {
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Earth")
        {
            Debug.Log("test");
        }
    }

    IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(1.2f); //시간을 벌고
        Vector3 scale = transform.GetChild(0).localScale;
        // Restores the child width to 0.15 before release, matching what OnEnable sets.
        scale.x = 0.15f;
        if (scale.x < 0.0f)
            scale.x = 0.0f;
        scale.z = 0.15f;
        if (scale.z < 0.0f)
            scale.z = 0.0f;
        transform.GetChild(0).localScale = scale;
        OPManager.Release<UFOLaser>(this.gameObject);
        StopCoroutine("DestroyObject");
    }
}
