/*
 * Every ten seconds of frame time, reruns the data manager's Setting and writes count into
 * m_Label.
 */
using UnityEngine;

public class LogoManager : MonoBehaviour
{
    float m_ReloadTime = 0;
    public UILabel m_Label;
    int count = 1;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_ReloadTime += Time.deltaTime;

        if (m_ReloadTime > 10.0f)
        {
            // Zeroing rather than subtracting ten discards any overshoot, so each interval runs
            // slightly longer than ten seconds.
            m_ReloadTime = 0;

            DataManager.instance.Setting();

            m_Label.text = string.Format("Loading Count {0}", count++);
        }
    }
}
