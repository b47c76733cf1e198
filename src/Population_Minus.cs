/*
 * Restarts its position and alpha tweens each time it is enabled. OnFinished stops both tweens and
 * returns the object to the pool.
 */
using UnityEngine;

public class Population_Minus : MonoBehaviour
{
    private TweenPosition m_TPosition;
    private TweenAlpha m_TAlpha;
    void OnEnable()
    {
        m_TPosition = GetComponent<TweenPosition>();
        m_TAlpha = GetComponent<TweenAlpha>();
        m_TPosition.ResetToBeginning();
        m_TAlpha.ResetToBeginning();
        m_TPosition.enabled = true;
        m_TAlpha.enabled = true;
    }

    void Update()
    {

    }

    public void OnFinished()
    {
        m_TPosition.enabled = false;
        m_TAlpha.enabled = false;
        OPManager.Release<Population_Minus>(this.gameObject);
    }
}
