/*
 * Pooled enemy that, while alive, jumps to a random orientation and fires a laser at Earth on two
 * separate timers, both shortened by the game speed trigger. Its model spins 1 degree per frame.
 * Death, through Attacked or zero hp seen in Update, detaches any attached space fighter, reports
 * the kill and starts a coroutine that shows a spark for 0.7 seconds before returning the object
 * to the pool.
 */
using UnityEngine;
using System.Collections;

public class UFO : Enemy
{
    private float m_BlinkNeedTime = 5.0f;
    private float m_AttackNeedTime = 5.0f;
    private float m_BlinkTime;
    private float m_AttackTime;

    public GameObject m_Laser;

    public bool m_isSpaceFighter;


    void OnEnable()
    {
        m_MaxHp = GameManager.instance.getUFOHp();
        m_NowHp = m_MaxHp;
        Vector3 rotation = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
        transform.localEulerAngles = rotation;
        m_isDestroy = false;
        m_AttackTime = 0.0f;
        m_BlinkTime = 0.0f;
        m_isSpaceFighter = false;

        m_isResearch = false;
        m_isTargetObject = false;
    }

    void Update()
    {
        if (GameManager.instance.m_isPause)
            return;

        if (m_NowHp <= 0.0f && !m_isDestroy)
        {
            ObjectDestroy();
            // The 0.1 reset keeps a destroyed UFO from re-entering this branch on later frames.
            m_NowHp = 0.1f;
        }

        if (!m_isDestroy)
        {
            m_BlinkTime += Time.deltaTime;
            // The jump happens every 5 seconds at trigger 1 and every 2.5 seconds at trigger 2.
            if (m_BlinkTime > m_BlinkNeedTime / GameManager.instance.m_SpeedTrigger)
            {
                AudioManager.Instance.PlayOneShot("es_ufo_move");
                m_BlinkTime = 0.0f;
                Vector3 rotation = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
                transform.localEulerAngles = rotation;
            }

            Vector3 temp = m_Model.localEulerAngles;
            temp.y += 1.0f;
            m_Model.localEulerAngles = temp;
        }

        // The attack timer keeps counting after death, but the destroyed check stops it from
        // firing.
        m_AttackTime += Time.deltaTime;
        if (m_AttackTime > m_AttackNeedTime / GameManager.instance.m_SpeedTrigger && !m_isDestroy)
        {
            AudioManager.Instance.PlayOneShot("es_ufo_fire");
            m_AttackTime = 0.0f;
            setLaser();
            GameManager.instance.UFOAttack();
        }
    }

    private void setLaser()
    {
        // Takes a pooled laser and starts it at the model's origin with zero depth; setTarget then
        // points it at Earth and reparents it to the root.
        GameObject laser = OPManager.getGameObject<UFOLaser>();

        laser.transform.parent = m_Model;
        laser.transform.localPosition = Vector3.zero;
        laser.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);

        laser.GetComponent<UFOLaser>().setTarget(GameManager.instance.m_Earth.transform, this);
    }

    public void ObjectDestroy()
    {
        if(m_SpaceFighter != null)
        {
            // Returns the fighter to the root and clears its target, so it does not stay parented
            // to a UFO that is being released.
            m_SpaceFighter.parent = GameManager.instance.m_Root;
            m_SpaceFighter.GetComponent<SpaceFighter>().m_Target = null;
            m_SpaceFighter = null;
        }
        ServerManager.instance.AchieveDestroyUFO((int)GameManager.instance.m_Earth.m_UFODestroyCount);
        GameManager.instance.isEvent(Earth.UFO_DESTROY, GameManager.instance.m_Earth.m_UFODestroyCount);
        CreateResearchIcon(2);

        StartCoroutine(this.DestroyObject());
    }

    IEnumerator DestroyObject()
    {
        RemoveList();

        m_isDestroy = true;
        m_Spark.SetActive(true);
        m_Model.gameObject.SetActive(false);
        GameManager.instance.removeGaurdList(transform);
        // Runs after removeGaurdList, so the space fighter check sees the guard list without this
        // UFO.
        GameManager.instance.checkUseSpaceFighter();

        m_isTargetObject = false;

        yield return new WaitForSeconds(0.7f);
        m_Spark.SetActive(false);
        // The model is turned back on before release because OnEnable does not re-enable it for
        // the next use.
        m_Model.gameObject.SetActive(true);

        OPManager.Release<UFO>(this.gameObject);
    }

    /// <summary>
    /// Returns the remaining hp; only the call that crosses zero counts the kill and destroys the
    /// UFO.
    /// </summary>
    public float Attacked(float damage)
    {
        if (m_NowHp > 0)
        {
            m_NowHp -= damage;
            if (m_NowHp <= 0.0f)
            {
                GameManager.instance.m_Earth.m_UFODestroyCount++;
                ObjectDestroy();
            }
        }

        return m_NowHp;
    }
}
