/*
 * Pooled enemy that flies toward the transform given to setTarget and is removed by damage or by
 * hitting Earth or the Moon. Each enable rerolls speed, size and hit points and turns the model,
 * collider and frame emitter back on, so a reused instance starts fresh. Damage through Attacked,
 * or hp at zero seen in Update, runs ObjectDestroy, which reports the kill and starts the
 * DestroyObject coroutine; collisions start the coroutine directly. The coroutine hides the model
 * and collider at once, stops the particles after 0.7 seconds and returns the object to the pool 3
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class Meteor : Enemy
{
    //목표, 스피드
    private Transform m_Target;
    public ParticleSystem m_Meteor_Destroy;
    public ParticleSystem m_Meteor_Crash;
    public GameObject m_Frame;
    private float speed;

    //사운드 타이밍
    float soundTiming = 0.544f;

    void OnEnable()
    {
        speed = Random.Range(0.2f, 0.25f);

        float randomSize = Random.Range(0.2f, 1.8f);
        // One random factor drives both hp and size, so bigger meteors are tougher; a factor of
        // 1.8 gives 1.8 times the base meteor hp.
        m_MaxHp = GameManager.instance.getMeteorHp() * randomSize;
        m_NowHp = m_MaxHp;

        Vector3 scale = Vector3.one; 

        // Each axis grows by (2 * factor + 0.3) * 0.1 * yearSize. For example, factor 1.0 in year
        // 2070 gives yearSize 1.0, so 0.23 is added and the scale becomes 1.23.
        scale.x += (randomSize * 2.0f + 0.3f) * 0.1f * getYearToSize();
        scale.y += (randomSize * 2.0f + 0.3f) * 0.1f * getYearToSize();
        scale.z += (randomSize * 2.0f + 0.3f) * 0.1f * getYearToSize();
        m_Model.localScale = scale;

        m_isDestroy = false;
        this.GetComponent<BoxCollider>().enabled = true;
        m_Frame.particleEmitter.emit = true;
        m_Model.gameObject.SetActive(true);

        m_isResearch = false;
        m_isTargetObject = false;

        soundTiming = 0.544f;
    }

    private float getYearToSize()
    {
        // Grows by 0.02 per year after 2020, is zero in 2020 and turns negative before it, which
        // would shrink the meteor below scale 1.
        return (GameManager.instance.m_Earth.getNowYear() - 2020) * 0.02f;
    }

    void Update()
    {
        if (GameManager.instance.m_isPause)
            return;

        //데미지 입다 죽을경우
        if (m_NowHp <= 0.0f && !m_isDestroy)
        {
            // Catches hp at zero that was not reached through Attacked. Resetting hp to 0.1
            // afterwards keeps this branch from firing again on later frames.
            ObjectDestroy();
            GameManager.instance.m_Touchs[0].gameObject.SetActive(false);
            m_NowHp = 0.1f;
        }

        //지구에서 이동상태일때에만
        if (!m_isDestroy)
        {
            // Moves only while alive; distance per frame is speed times frame time times the game
            // speed trigger.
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

    //아껴쓰기 위해 오브젝트 풀링 적용
    public void ObjectDestroy()
    {
        // Reports the current meteor kill count. Attacked increments that count before calling
        // here, but the Update path does not.
        ServerManager.instance.AchieveDestroyMeteorite((int)GameManager.instance.m_Earth.m_MeteorDestroyCount);
        GameManager.instance.isEvent(Earth.METEOR_DESTROY, GameManager.instance.m_Earth.m_MeteorDestroyCount);
        CreateResearchIcon(1);

        StartCoroutine(this.DestroyObject());
    }
    //사라짐 코루틴
    IEnumerator DestroyObject()
    {
        // A coroutine runs up to its first wait in the frame it is started, so the destroyed flag
        // and the disabled collider take effect at once and stop further hits and triggers.
        RemoveList();

        m_isDestroy = true;
        m_Frame.particleEmitter.emit = false;
        m_Model.gameObject.SetActive(false);
        GameManager.instance.removeGaurdList(transform);
        this.GetComponent<BoxCollider>().enabled = false;

        m_isTargetObject = false;

        yield return new WaitForSeconds(0.7f); //시간을 벌고
        m_Meteor_Crash.Stop();
        m_Meteor_Destroy.Stop();
        yield return new WaitForSeconds(3.0f);

        //destroy
        OPManager.Release<Meteor>(this.gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Earth and Moon hits skip ObjectDestroy, so they count no meteor kill; a Moon hit only
        // raises the moon count and its achievement.
        if (other.tag == "Earth")
        {
            StartCoroutine(this.DestroyObject());
            GameManager.instance.CrashMeteor();
            m_Meteor_Crash.Play();
        }
        else if (other.tag == "Moon")
        {
            GameManager.instance.m_Earth.m_DestroyMoonCount++;
            ServerManager.instance.AchieveMeteoriteByMoon(GameManager.instance.m_Earth.m_DestroyMoonCount);

            StartCoroutine(this.DestroyObject());
        }
    }

    /// <summary>
    /// Only the call that takes hp to zero or below counts the kill and plays the destroy
    /// particles; later calls find hp at or below zero and do nothing.
    /// </summary>
    public void Attacked(float damage)
    {
        if (m_NowHp > 0)
        {
            m_NowHp -= damage;
            if (m_NowHp <= 0.0f)
            {
                GameManager.instance.m_Earth.m_MeteorDestroyCount++;
                ObjectDestroy();
                GameManager.instance.m_Touchs[0].gameObject.SetActive(false);

                m_Meteor_Destroy.Play();
            }
        }
    }
}
