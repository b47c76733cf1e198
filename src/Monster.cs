/*
 * Pooled enemy that keeps turning on its X angle, attacks on a timer, and turns its model toward a
 * robot it touches. Each enable rerolls its rotation, direction and hp, clears the robot link and
 * plays the rise animation. While the rise, attack, dead or hit animation is playing, movement,
 * the attack timer and robot facing all pause. Death runs ObjectDestroy, which plays the death
 * animation and starts a single coroutine that shows a spark for 0.7 seconds and returns the
 * object to the pool.
 */
using UnityEngine;
using System.Collections;

public class Monster : Enemy
{
    public float m_RotationX;
    public float m_RotationY;
    public int m_Direction;
    /// <summary>
    /// Base attack interval in seconds before it is divided by the game speed trigger.
    /// </summary>
    private float m_AttackNeedTime = 5.0f;
    private float m_AttackTime;

    public bool m_isRobot;
    public Transform m_Robot;

    public Animation m_Gozilla;

    public Coroutine m_Coroutine;

    void OnEnable()
    {
        m_RotationY = Random.Range(0, 360);
        // The integer Random.Range excludes its upper bound, so it yields 0 or 1, giving a
        // direction of +1 or -1.
        m_Direction = (Random.Range(0, 2) == 0)? 1 : -1;
        m_MaxHp = GameManager.instance.getMonsterHp();
        m_NowHp = m_MaxHp;
        m_isDestroy = false;
        m_AttackTime = 0.0f;
        m_isRobot = false;
        m_isResearch = false;
        m_isTargetObject = false;

        Vector3 rotation = new Vector3(Random.Range(0.0f, 360.0f), m_RotationY, 0.0f);
        transform.localEulerAngles = rotation;
        m_RotationX = rotation.x;

        PlayRise();

        m_Robot = null;
    }
    void Update()
    {
        if (GameManager.instance.m_isPause)
            return;

        //데미지를 입었을 경우
        if (m_NowHp <= 0.0f && !m_isDestroy)
        {
            // Catches hp at zero that was not reached through Attacked; the 0.1 reset stops this
            // from repeating on later frames.
            ObjectDestroy();
            m_NowHp = 0.1f;
        }
        // Any of these animations blocks everything below for the frame, including the attack
        // timer.
        if (m_Gozilla.IsPlaying("godzilla_02_rise")
            || m_Gozilla.IsPlaying("godzilla_02_attack")
            || m_Gozilla.IsPlaying("godzilla_02_dead")
            || m_Gozilla.IsPlaying("godzilla_02_hit"))
            return;

        m_AttackTime += Time.deltaTime;
        // The interval shrinks with the speed trigger: 5 seconds at trigger 1 and 2.5 seconds at
        // trigger 2. Frames that do not attack rotate the monster instead.
        if (m_AttackTime > m_AttackNeedTime / GameManager.instance.m_SpeedTrigger && !m_isDestroy)
        {
            GameManager.instance.MonsterAttack();
            PlayAttack();
            m_AttackTime = 0.0f;
        }
        else
        {
            if(!m_isDestroy && !m_isRobot)
            {
                // Adds 0.1 to 0.2 degrees times direction and trigger on each frame, so the turn
                // rate depends on frame rate rather than on time.
                m_RotationX += Random.Range(0.1f, 0.2f) * m_Direction * GameManager.instance.m_SpeedTrigger;
                Vector3 rotation = new Vector3(m_RotationX, m_RotationY, 0.0f);
                transform.localEulerAngles = rotation;

                m_Gozilla.Play("godzilla_02_move");
            }
        }

        // Facing the robot continues after the monster is destroyed, as long as no blocking
        // animation is playing.
        if (m_isRobot)
        {
            m_Model.LookAt(m_Robot);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Once a robot touches it, the monster stops rotating for as long as m_isRobot stays set,
        // which lasts until the next enable.
        if (other.tag.Equals("Robot"))
        {
            m_isRobot = true;
            m_Robot = other.transform;
        }
    }

    public void PlayRise()
    {
        if (!m_Gozilla.IsPlaying("godzilla_02_rise"))
        {
            m_Gozilla.Play("godzilla_02_rise");
            AudioManager.Instance.PlayOneShot("es_gozilla_create");
        }
    }

    public void PlayAttack()
    {
        if (!m_Gozilla.IsPlaying("godzilla_02_attack"))
        {
            m_Gozilla.Play("godzilla_02_attack");
            AudioManager.Instance.PlayOneShot("es_gozilla_fire");
        }
    }

    public void ObjectDestroy()
    {
        ServerManager.instance.AchieveDestroyMonster((int)GameManager.instance.m_Earth.m_MonsterDestroyCount);
        GameManager.instance.isEvent(Earth.MONSTER_DESTROY, GameManager.instance.m_Earth.m_MonsterDestroyCount);
        CreateResearchIcon(4);

        m_Gozilla.Play("godzilla_02_dead");
        
        // This guard keeps repeated calls from starting a second release coroutine. The death
        // animation and kill report still run on every call.
        if (m_Coroutine == null && !m_isDestroy)
        {
            m_Coroutine = StartCoroutine(this.DestroyObject());
        }
    }

    IEnumerator DestroyObject()
    {
        RemoveList();

        m_isDestroy = true;
        m_Spark.SetActive(true);
        GameManager.instance.removeGaurdList(transform);

        m_isTargetObject = false;

        yield return new WaitForSeconds(0.7f); //몬스터가 부서지는 파티클 시간이 더 길면 여기서 짤림
        m_Spark.SetActive(false);
        //destroy
        OPManager.Release<Monster>(this.gameObject);
        m_Coroutine = null;
    }

    /// <summary>
    /// Returns hp after the damage so the caller can tell whether it reached zero; only the call
    /// that crosses zero counts the kill.
    /// </summary>
    public float Attacked(float damage)
    {
        if (m_NowHp > 0)
        {
            m_NowHp -= damage;
            if (m_NowHp <= 0.0f)
            {
                GameManager.instance.m_Earth.m_MonsterDestroyCount++;
                ObjectDestroy();
            }
        }

        return m_NowHp;
    }
}
