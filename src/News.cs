/*
 * Ticker item: each enable places it at x 220, and each frame moves it 1 unit left, a per-frame
 * step that does not depend on time. setNews sets the text and resizes the box collider to the
 * label's size, centred at half its width so the collider spans the label from its left edge.
 */
using UnityEngine;

public class News : MonoBehaviour
{
    private const float START_POSITION = 220.0f;

    public UILabel m_lbNews;
    public BoxCollider m_Collider;

    public NewsPanel m_NewsPanel;

    void Start()
    {
        setNews(m_lbNews.text);
    }

    void OnEnable()
    {
        Vector3 temp = transform.localPosition;
        temp.x = START_POSITION;
        transform.localPosition = temp;
    }

    void Update()
    {
        Vector3 temp = transform.localPosition;
        temp.x -= 1.0f;
        transform.localPosition = temp;
    }

    public void setNews(string desc)
    {
        m_lbNews.text = desc;
        m_Collider.size = new Vector3(m_lbNews.width, m_lbNews.height, 1.0f);
        m_Collider.center = new Vector3(m_lbNews.width/2, 0.0f, 0.0f);
    }
}
