/*
 * Pooled enemy that drifts toward a target while its model faces the main camera. Only missile
 * hits damage it; any other hit makes it 2% larger and raises its max hp by 2% without changing
 * current hp. A kill reports the slime count and starts a coroutine that hides the model and
 * collider, stops the particles after 0.7 seconds and releases the object 3 seconds later. On
 * reaching Earth it passes its remaining hp to the crash handler.
 */
using UnityEngine;
using System.Collections;

public class Slime : Enemy
{
    //목표, 스피드
    private Transform m_Target;
    public ParticleSystem m_Slime_Destroy;
    public ParticleSystem m_Slime_Crash;
    private float speed;

    void OnEnable()
    {
        // A quarter of the meteor speed range, which is 0.05 to 0.0625 units per second at trigger
        // 1.
        speed = Random.Range(0.2f, 0.25f) / 4.0f;

        // Resets growth from earlier non-missile hits when the pooled instance is reused.
        transform.localScale = Vector3.one * 1;
        
        m_MaxHp = GameManager.instance.getSlimeHp();
        m_NowHp = m_MaxHp;
        m_isDestroy = false;
        this.GetComponent<BoxCollider>().enabled = true;
        m_Model.gameObject.SetActive(true);

        m_isResearch = false;
        m_isTargetObject = false;
    }

    void Update()
    {
        if (GameManager.instance.m_isPause)
            return;

        m_Model.LookAt(GameManager.instance.m_MainCamera);

        //데미지를 입었을 경우
        if (m_NowHp <= 0.0f && !m_isDestroy)
        {
            // Catches hp at zero that was not reached through Attacked; the 0.1 reset stops this
            // from repeating on later frames.
            ObjectDestroy();
            GameManager.instance.m_Touchs[0].gameObject.SetActive(false);
            m_NowHp = 0.1f;
        }
        //지구에서 이동상태일때에만
        if (!m_isDestroy)
        {
            if (m_Target != null)
            {
                transform.LookAt(m_Target);

                //앞으로 이동
                transform.Translate(0.0f, 0.0f, speed * Time.deltaTime * GameManager.instance.m_SpeedTrigger);
            }
        }
    }

    public void setTarget(GameObject earth)
    {
        m_Target = earth.transform;
    }

    public void ObjectDestroy()
    {
        ServerManager.instance.AchieveDestroySlime((int)GameManager.instance.m_Earth.m_SlimeDestroyCount);
        GameManager.instance.isEvent(Earth.SLIME_DESTROY, GameManager.instance.m_Earth.m_SlimeDestroyCount);
        CreateResearchIcon(2);

        StartCoroutine(this.DestroyObject());
    }

    IEnumerator DestroyObject()
    {

        RemoveList();

        m_isDestroy = true;
        m_Model.gameObject.SetActive(false);
        GameManager.instance.removeGaurdList(transform);
        this.GetComponent<BoxCollider>().enabled = false;

        m_isTargetObject = false;

        yield return new WaitForSeconds(0.7f); //시간을 벌고
        m_Slime_Crash.Stop();
        m_Slime_Destroy.Stop();
        yield return new WaitForSeconds(3.0f);

        //destroy
        OPManager.Release<Slime>(this.gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Earth")
        {
            // Earth contact releases the slime without ObjectDestroy, so no kill is counted, and
            // the crash handler receives the current hp.
            StartCoroutine(this.DestroyObject());
            GameManager.instance.CrashSlime(m_NowHp);
            m_Slime_Crash.Play();
        }
        else if (other.tag == "Moon")
        {
            // A Moon hit counts toward the moon achievement in the same way as the meteor path.
            GameManager.instance.m_Earth.m_DestroyMoonCount++;
            ServerManager.instance.AchieveMeteoriteByMoon(GameManager.instance.m_Earth.m_DestroyMoonCount);
            StartCoroutine(this.DestroyObject());
        }
    }

    public void Attacked(float damage, bool isMissile)
    {
        if (isMissile)
        {
            if (m_NowHp > 0)
            {
                m_NowHp -= damage;
                if (m_NowHp <= 0.0f)
                {
                    GameManager.instance.m_Earth.m_SlimeDestroyCount++;
                    ObjectDestroy();
                    GameManager.instance.m_Touchs[0].gameObject.SetActive(false);
                    m_Slime_Destroy.Play();
                }
            }
        }
        else
        {
            // Each non-missile hit multiplies the scale by 1.02, so ten hits give about 1.22 times
            // the size.
            Vector3 temp = transform.localScale;
            temp.x *= 1.02f;
            temp.y *= 1.02f;
            temp.z *= 1.02f;

            transform.localScale = temp;
            m_MaxHp *= 1.02f;
        }
    }
}
