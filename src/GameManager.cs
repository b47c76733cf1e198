/*
 * Runs one scene of the game: it sets up saved upgrades and object pools, spawns enemies on
 * timers, and routes attacks, events, saving and store actions to the Earth object and the UI.
 * Start restores stored counters and enemies and sets the title labels, and Update adds frame time
 * to each enemy timer to spawn meteors, UFOs, battleships, monsters and slimes. Spawned enemies go
 * into m_EnemyList, which SaveLastEnemy writes out so Start can rebuild them next session.
 * m_isPause, set only through Pause, stops spawning and is forwarded to Earth. Saving runs as a
 * coroutine whose delay argument selects how much is written and whether the process ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	static GameManager _instance;
	
	/// <summary>
	/// Lazy singleton: on first access it looks for an existing GameManager in the scene, and only
	/// when none is found creates a new GameObject carrying one. A created instance has none of the
	/// inspector references set.
	/// </summary>
	public static GameManager instance
	{
		get{
			if( _instance == null )
			{
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
				if( _instance == null )
				{
					_instance = (new GameObject("GameManager", typeof(GameManager))).GetComponent<GameManager>();
				}
			}
			return _instance;
		}
	}
	
    public Earth       m_Earth;        
    public Transform   m_Root;
    public Transform   m_2dRoot;
	public Transform   m_MainCamera;
    public GameObject  m_BlinkObject;
    public UILabel     m_lbExplosionCount;

    // monster
    const float MIN_RANGE = 20.0f;
    const float MAX_RANGE = 23.0f;

    /// <summary>
    /// Each *ResponTime field adds up seconds since that enemy kind last spawned, and Update
    /// compares it with the matching public *NeedTime. The Earth Culc* calls run right after each
    /// spawn.
    /// </summary>
    float m_MeteorResponTime;
    public float m_MeteorNeedTime;
    float m_UFOResponTime;
    public float m_UFONeedTime;
    float m_SlimeResponTime;
    public float m_SlimeNeedTime;
    float m_AlienBattleShipResponTime;
    public float m_AlienBattleShipNeedTime;
    float m_MonsterResponTime;
    public float m_MonsterNeedTime;

    public UILabel     m_Date;
    public UILabel     m_Temperature;
    public UILabel     m_Money;
    public UILabel     m_Population;
    public UILabel     m_ResearchPoint;     
    public UILabel     m_Date_Title;
	public UILabel     m_Temperature_Title;
	public UILabel     m_Money_Title;
	public UILabel     m_Population_Title;

    public GameObject  m_ResearchPointBox;

    public GameObject  m_ResultPage;

    public GameObject  m_AutoResearch;
    public GameObject  m_SpeedBooster;

    public bool        m_isPause = false;

    public MeteorGaurd  m_MeteorGaurd;
    public Research_UI  m_ResearchUI;
    public Upgrade_UI   m_UpgradeUI;

    public bool        m_isSpaceFighterOn;
    public bool        m_isRobotOn;
    public SpecialAttackButton[] m_SAButton;
    /// <summary>
    /// Index 0 is the space fighter button and index 1 the robot button, matching m_SAButton. Start
    /// sets them from the ATK_SPACESHIP and ATK_ROBOT upgrade levels.
    /// </summary>
    public bool[]				 m_isSpButtonOn				= new bool[2];

    public GameObject  m_goMeteor;
    public GameObject  m_goUFO;
    public GameObject  m_goAlienBattleShip;
    public GameObject  m_goMonster;

    public Transform   m_Population_Slot;
    public Transform   m_ObjectPool;
    public Transform   m_MeteorRotation;
    public Transform   m_MeteorPosition;

    public NewsPanel   m_NewsPanel;

    public SpriteAnimation[] m_Touchs;
	/// <summary>
	/// Start reads entries 0 to 3 from PlayerPrefs keys Tuto0..Tuto3, so the array needs at least
	/// four slots. Entry 0 counts the meteor tutorials shown.
	/// </summary>
	public int[]	   m_TutoCount;

    public GameButton[] m_GameButton;

	public bool        m_isPopup = false;
	public int		   m_nPopupNo = -1;

    public int        m_ExplosionCount = 0;
    public List<long> m_DamageList      = new List<long>();
    public List<GameObject> m_EnemyList = new List<GameObject>();
    /// <summary>
    /// Holds 1, 2 or 3. setGameSpeed cycles it and writes it into the speed button's sprite name.
    /// </summary>
    public float      m_SpeedTrigger = 1.0f;

    public Camera     m_ScreenshotCamera;
    
    public IABPopup   m_IABPopup;
    public UIButton   m_SpeedButtonImage;
    public UIButton   m_AutoResearchButtonImage;

	/// <summary>
	/// Handles of running DamageView coroutines, in start order, so each one can remove and stop
	/// the oldest handle.
	/// </summary>
	List<Coroutine>   m_DamageView = new List<Coroutine>();

	public List<SpaceFighter>	m_LuanchSpaceFighterList	= new List<SpaceFighter>();
	public List<Robot>			m_LuanchRobotList = new List<Robot>();
    public List<ResearchIcon> m_ResearchList = new List<ResearchIcon>();
    
    public GameObject m_DroughtIcon;
    public GameObject m_TyphoonIcon;
    public GameObject m_FoodLackIcon;

	public bool FALSE = false, TRUE=true;

    public UILabel    m_lbSpeedTrigger;

    const string UFO = "UFO";
    const string ALIENBATTLESHIP = "AlienBattleShip";
    const string MONSTER = "Monster";
    const string CLONE = "(Clone)";

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the explosion count and
    /// all tutorial counters start at 0.
    /// </summary>
    void Start()
    {
        m_ExplosionCount = PlayerPrefs.GetInt("Explosion");

        m_lbExplosionCount.text = m_ExplosionCount.ToString();

		m_TutoCount[0] = PlayerPrefs.GetInt( "Tuto0" );
		Debug.Log( "Unity PlayerPrefs TUTO0 is "+m_TutoCount[0] );
        m_TutoCount[1] = PlayerPrefs.GetInt( "Tuto1" );
		Debug.Log( "Unity PlayerPrefs TUTO1 is "+m_TutoCount[1] );
        m_TutoCount[2] = PlayerPrefs.GetInt( "Tuto2" );
		Debug.Log( "Unity PlayerPrefs TUTO2 is "+m_TutoCount[2] );
        m_TutoCount[3] = PlayerPrefs.GetInt( "Tuto3" );
		Debug.Log( "Unity PlayerPrefs TUTO3 is "+m_TutoCount[3] );

		// Upgrade-based setup runs only after DataManager has loaded its tables, because
		// getUpgradeLevel reads DataManager.instance.m_UpgradeList.
		if( DataManager.instance.m_DBLoad )
		{
			if( getUpgradeLevel("ATK_AA") > 0 )
			{
				m_MeteorGaurd.gameObject.SetActive(true);
				// getUpgradeLevel maps "ADD_AA_RANGE" to the upgrade stored as "ATK_AA_RANGE", so
				// this reads the range upgrade level.
				m_MeteorGaurd.setRange(getUpgradeLevel("ADD_AA_RANGE"));
			}

			if( getUpgradeLevel("ATK_SPACESHIP") > 0 )
			{
				m_SAButton[0].gameObject.SetActive(true);
                m_SAButton[0].setOn();
				m_isSpButtonOn[0]		= true;
			}

            if( getUpgradeLevel("ATK_ROBOT") > 0 )
			{
				m_SAButton[1].gameObject.SetActive(true);
                m_SAButton[1].setOn();
				m_isSpButtonOn[1]	    = true;
			}
		}
		
		Debug.Log("Unity Mono Game Setting Complete");
		
		// Fills the object pools before any enemy is restored or spawned, because
		// OPManager.getGameObject takes objects from these pools. The HistorySlot pool is sized to
		// the number of loaded events.
		OPManager.Create<Meteor>("Meteor", 20);
		OPManager.Create<Slime>("Slime", 10);
		OPManager.Create<UFO>(UFO, 15);
        OPManager.Create<AlienBattleShip>(ALIENBATTLESHIP, 10);
        OPManager.Create<Monster>(MONSTER, 10);
        OPManager.Create<ResearchIcon>("ResearchIcon", 25);
        OPManager.Create<AALaser>("AALaser", 9);
        OPManager.Create<UFOLaser>("UFOLaser", 15);
        OPManager.Create<IconSelect>("IconSelect", 20);
        OPManager.Create<Missile>("Missile", 30);
        OPManager.Create<Robot>("Robot", 9);
        OPManager.Create<SpaceFighter>("SpaceFighter", 9);
        OPManager.Create<Population_Minus>("Population_Minus", 30);
        OPManager.Create<Target>("Target", 50);
        OPManager.Create<HistorySlot>("HistorySlot", DataManager.instance.m_EventList.Count);
		OPManager.Create<DamageSlot>( "DamageSlot", 50 );

        Debug.Log("Unity Mono Object Load Complete");
		
        // Rebuilds the enemies saved by SaveLastEnemy. KIND is the object name up to "(", which
        // matches the pool keys created above.
        if (DataManager.instance.m_LastTargetList.Count > 0)
        {
			for (int i = 0; i < DataManager.instance.m_LastTargetList.Count; i++)
			{
				DataManager.LastTarget lastTarget = DataManager.instance.m_LastTargetList[i];
				GameObject enemy = OPManager.getGameObject(lastTarget.KIND);
                enemy.transform.parent = m_Root;

                // Meteors and slimes were saved with their local position. Other kinds sit at
                // their parent's origin, so SaveLastEnemy saved their rotation instead, and here
                // it is applied as localEulerAngles.
                if (lastTarget.KIND.Equals("Meteor") || lastTarget.KIND.Equals("Slime"))
                {
                    enemy.transform.localPosition = lastTarget.POSITION;
                    enemy.SendMessage("setTarget", m_Earth.gameObject);
                    enemy.transform.localScale = Vector3.one;
                }
                else if (lastTarget.KIND.Equals(MONSTER))
                {
                    // Monsters go back under the Earth transform at one tenth scale, the same
                    // parenting and scale NewEnemy uses for them.
                    enemy.transform.parent = m_Earth.transform;
                    enemy.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    enemy.transform.localPosition = Vector3.zero;
                    enemy.transform.localEulerAngles = lastTarget.POSITION;
                }
                else
                {
                    enemy.transform.localPosition = Vector3.zero;
                    enemy.transform.localEulerAngles = lastTarget.POSITION;
                    enemy.transform.localScale = Vector3.one;
                }

				enemy.SendMessage("setHP", lastTarget.HP);
				m_EnemyList.Add(enemy);
			}

			// Saved enemies are deleted once restored, so a crash before the next save cannot
			// bring them back twice.
			DataManager.instance.DeleteLastTargetData();
		}

        // Checks for a day-based event for the current date, which may open the news panel and
        // apply its effect.
        isEvent(Earth.EVENT_DAY, m_Earth.m_Date);

		// Each title label's text as set in the scene is used as the key into m_GameDataList and
		// then replaced with the value found there. A missing key throws.
		m_Date_Title.text = DataManager.instance.m_GameDataList[m_Date_Title.text];
		m_Temperature_Title.text = DataManager.instance.m_GameDataList[m_Temperature_Title.text];
		m_Money_Title.text = DataManager.instance.m_GameDataList[m_Money_Title.text];
		m_Population_Title.text = DataManager.instance.m_GameDataList[m_Population_Title.text];

        if (DataManager.instance.m_isAutoResearch)
        {
            onAutoResearch();
        }

        if (DataManager.instance.m_isSpeedBooster)
        {
            onSpeedBooster();
        }

        // A positive karma value opens the karma popup and pauses the game, so no enemy timer runs
        // until it is unpaused.
        if( DataManager.instance.m_KarmaValue > 0 )
        {
            m_KarmaPopup.SetActive( true );
            m_KarmaPopup.SendMessage( "Setting" );

            Pause( true );
        }
    }

    void Update()
    {
        // While paused no timer advances, so spawn countdowns resume where they stopped.
        if (m_isPause)
        {
            return;
        }

        m_MeteorResponTime += Time.deltaTime;
        if (m_MeteorResponTime > m_MeteorNeedTime)
        {
			// && binds tighter than ||, so this reads (tutorial count < 3 and no enemies) or
			// tutorial count >= 3. During the first three meteors a new one waits until
			// m_EnemyList is empty. The timer is not reset while waiting, so the meteor spawns on
			// the first frame the list is empty.
			if( m_TutoCount[0] < 3 && m_EnemyList.Count == 0 || m_TutoCount[0] >= 3 )
			{
            	m_MeteorResponTime = 0;
            	
            	NewMeteor();
            	m_Earth.CulcMeteorTime();
			}
        }

        m_UFOResponTime += Time.deltaTime;
        // UFOs, battleships and monsters also need their Earth flag set. Slimes additionally need
        // hard mode.
        if (m_UFOResponTime > m_UFONeedTime && m_Earth.m_isUFO)
        {
            m_UFOResponTime = 0;

            NewEnemy<UFO>( UFO );
            m_Earth.CulcUFOTime();
        }

        m_AlienBattleShipResponTime += Time.deltaTime;
        if (m_AlienBattleShipResponTime > m_AlienBattleShipNeedTime && m_Earth.m_isAlienBattleShip)
        {
            m_AlienBattleShipResponTime = 0;

            NewEnemy<AlienBattleShip>( ALIENBATTLESHIP );
            m_Earth.CulcAlienBattleShipTime();
        }

        m_MonsterResponTime += Time.deltaTime;
        if (m_MonsterResponTime > m_MonsterNeedTime && m_Earth.m_isMonster)
        {
            m_MonsterResponTime = 0;

            NewEnemy<Monster>( MONSTER );
            m_Earth.CulcMonsterTime();
        }

        m_SlimeResponTime += Time.deltaTime;
        if (m_SlimeResponTime > m_SlimeNeedTime && m_Earth.m_isSlime && DataManager.instance.m_isHardMode)
        {
            m_SlimeResponTime = 0;

            NewSlime();
            m_Earth.CulcSlimeTime();
        }
    }

    /// <summary>
    /// True when |position| lies strictly between center+20 and center+23. Example: center 0,
    /// position -21.5 gives 21.5, which is inside, so true. Exactly 20 or 23 gives false.
    /// </summary>
    public bool CheckRange(float position, float center)
    {
        if (Mathf.Abs(position) > MIN_RANGE + center && Mathf.Abs(position) < MAX_RANGE + center)
		{
            return true;
        }

        return false;
    }

    /// <summary>
    /// Takes a pooled meteor, aims it at Earth, and places it at m_MeteorPosition after
    /// m_MeteorRotation gets a random rotation. The spawn point follows that rotation only if
    /// m_MeteorPosition is under m_MeteorRotation in the hierarchy.
    /// </summary>
    public void NewMeteor()
    {
		GameObject meteor = OPManager.getGameObject<Meteor>();
		meteor.transform.parent = m_Root;
		meteor.GetComponent<Meteor>().setTarget(m_Earth.gameObject);
		
		m_MeteorRotation.localEulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
		meteor.transform.position = m_MeteorPosition.position;
		meteor.transform.localScale = Vector3.one;
		m_EnemyList.Add(meteor);

		// For each of the first three meteors a touch hint is attached to it, and the count is
		// saved right away so the hint is not repeated after a restart.
		if( m_TutoCount[0] < 3 )
		{
			m_Touchs[0].gameObject.SetActive(true);
			m_Touchs[0].setTarget( meteor.transform );
			
			m_TutoCount[0]++;
			PlayerPrefs.SetInt( "Tuto0", m_TutoCount[0] );
		}
	}

    /// <summary>
    /// Spawns like NewMeteor but with no tutorial step. The pivot is shared with meteors.
    /// </summary>
    public void NewSlime()
    {
    	GameObject slime = OPManager.getGameObject<Slime>();
    	slime.transform.parent = m_Root;
		slime.GetComponent<Slime>().setTarget(m_Earth.gameObject);
		
		m_MeteorRotation.localEulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
		slime.transform.position = m_MeteorPosition.position;
		slime.transform.localScale = Vector3.one;
		m_EnemyList.Add(slime);
    }

    /// <summary>
    /// T selects the pool and enemyName selects placement. Every kind starts at Earth's local
    /// position, with monsters parented to Earth at 0.1 scale.
    /// </summary>
    public void NewEnemy<T>(string enemyName)
    {         
        GameObject enemy = OPManager.getGameObject<T>();
        if (enemyName.Equals(MONSTER))
        {
            enemy.transform.parent = m_Earth.transform;
            enemy.transform.localPosition = m_Earth.transform.localPosition;
            enemy.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        }
        else
        {
            enemy.transform.parent = m_Root;
            enemy.transform.localPosition = m_Earth.transform.localPosition;
            enemy.transform.localScale = Vector3.one;
        }

        // The robot button is enabled only when a monster appears. The space fighter button is
        // enabled for every kind spawned here, provided its upgrade is owned.
        if ((enemyName.Equals(MONSTER) && m_isSpButtonOn[1]))
        {
            m_SAButton[1].setEnable(true);
        }

        if (m_isSpButtonOn[0])
        {
            m_SAButton[0].setEnable(true);
        }

		m_EnemyList.Add(enemy);
    }

	public void CrashMeteor()
    {
        m_Earth.CrashMeteor();
        AudioManager.Instance.PlayOneShot( "es_meteorite_hit" );
    }

    public void CrashSlime( float hp )
    {
        m_Earth.CrashSlime( hp );
    }
    	
	/// <summary>
	/// Launches only when Earth.LaunchMissile returns true. A pooled Target marker is attached to
	/// the same transform and linked to the missile through m_TargetObject.
	/// </summary>
	public void LaunchMissile(Transform target)
	{
		if( m_Earth.LaunchMissile() )
		{
			GameObject missile			= OPManager.getGameObject<Missile>();
			missile.transform.parent	= m_Root;
			missile.GetComponent<Missile>().setTarget(target);
			missile.transform.localPosition = m_Earth.transform.localPosition;
            missile.transform.localScale = new Vector3( 0.3f, 0.3f, 0.3f );

			GameObject targetObject		= OPManager.getGameObject("Target");
			targetObject.GetComponent<Target>().setTarget( target );
            targetObject.transform.parent = GameManager.instance.m_Root;
            targetObject.transform.localScale = Vector3.one;
            
            missile.GetComponent<Missile>().m_TargetObject = targetObject.GetComponent<Target>();
		}
	}

    /// <summary>
    /// Spawns a space fighter only when Earth allows the launch, and records it in
    /// m_LuanchSpaceFighterList.
    /// </summary>
    public void LaunchSpaceFighter(Transform target)
    {
        if (m_Earth.LaunchSpaceFighter())
        {
            GameObject spaceFighter = OPManager.getGameObject<SpaceFighter>();
            spaceFighter.transform.parent = m_Root;
            spaceFighter.GetComponent<SpaceFighter>().setTarget(target);
            spaceFighter.transform.localPosition = m_Earth.transform.localPosition;
            spaceFighter.transform.localScale = Vector3.one;

            m_LuanchSpaceFighterList.Add(spaceFighter.GetComponent<SpaceFighter>());
        }
    }

    /// <summary>
    /// Robots are parented to Earth at 0.1 scale, like monsters, and recorded in m_LuanchRobotList.
    /// </summary>
    public void LaunchRobot(Transform target)
    {
        if (m_Earth.LaunchRobot())
        {
            GameObject robot = OPManager.getGameObject<Robot>();
            robot.transform.parent = m_Earth.transform;
            robot.GetComponent<Robot>().setTarget(target);
            robot.transform.localPosition = m_Earth.transform.localPosition;
            robot.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            m_LuanchRobotList.Add(robot.GetComponent<Robot>());
        }
    }

    public void getResearchPoint(int point)
	{
		m_Earth.getResearchPoint( point );
		AudioManager.Instance.PlayOneShot( "es_ui_getresearchpoint" );
	}
	
	/// <summary>
	/// The single place pause state changes. It keeps m_isPause and Earth's pause state in step.
	/// </summary>
	public void Pause(bool isPause)
	{
		m_isPause = isPause;
		m_Earth.Pause( m_isPause );
	}

    public void UFOAttack()
    {
        m_Earth.UFOAttack();
    }

    public void AlienBattleShipAttack()
    {
        m_Earth.AlienBattleShipAttack();
    }

    public void MonsterAttack()
    {
        m_Earth.MonsterAttack();
    }

    /// <summary>
    /// HP grows with days survived (m_Date minus start date). Normal mode: 1 + days*0.02, so 50
    /// days gives 2.0. Hard mode raises days to the power 1.15 and scales by 0.03, so 50 days gives
    /// about 3.7.
    /// </summary>
    public float getMeteorHp()
    {
        float hp = 0f;
        if (DataManager.instance.m_isHardMode)
        {
            hp = 1.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate(), 1.15f) * 0.03f);
        }
        else
        {
            hp = 1.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate(), 1f) * 0.02f);
        }

        return hp;
    }

    /// <summary>
    /// Same shape as meteor HP with base 20 and days counted from 176 after the start. Normal mode
    /// at 276 days: 20*(1+100*0.02) = 60.
    /// </summary>
    public float getUFOHp()
    {
        float hp = 0f;
        if (DataManager.instance.m_isHardMode)
        {
            hp = 20.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 176, 1.15f) * 0.03f);
        }
        else
        {
            hp = 20.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 176, 1f) * 0.02f);
        }

        return hp;
    }

    /// <summary>
    /// Base 7, days counted from 299. Hard mode uses exponent 1.08. Normal mode at 399 days:
    /// 7*(1+100*0.02) = 21.
    /// </summary>
    public float getSlimeHp()
    {
        float hp = 7f;
        if (DataManager.instance.m_isHardMode)
        {
            hp = 7f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 299, 1.08f) * 0.03f);
        }
        else
        {
            hp = 7f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 299, 1f) * 0.02f);
        }

        return hp;
    }

    /// <summary>
    /// Base 60, days counted from 406, with the smaller factors 0.025 (hard) and 0.015 (normal).
    /// Normal mode at 506 days: 60*(1+100*0.015) = 150.
    /// </summary>
    public float getAlienBattleShipHp()
    {
        float hp = 60f;
        if (DataManager.instance.m_isHardMode)
        {
            hp = 60.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 406, 1.15f) * 0.025f);
        }
        else
        {
            hp = 60.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 406, 1f) * 0.015f);
        }

        return hp;
    }

    /// <summary>
    /// Base 70, days counted from 501. Normal mode at 601 days: 70*(1+100*0.015) = 175.
    /// </summary>
    public float getMonsterHp()
    {
        float hp = 70.0f;
        if (DataManager.instance.m_isHardMode)
        {
            hp = 70.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 501, 1.15f) * 0.025f);
        }
        else
        {
            hp = 70.0f * (1f + Mathf.Pow(m_Earth.m_Date - m_Earth.getStartDate() - 501, 1f) * 0.015f);
        }

        return hp;
    }

    /// <summary>
    /// Linear search by name that returns the first match's level, or 0 when the research is
    /// absent.
    /// </summary>
    public int getResearchLevel(string kind)
    {
        for (int i = 0; i < DataManager.instance.m_ResearchList.Count; i++)
        {
            if (DataManager.instance.m_ResearchList[i].Research_Name.Equals(kind))
            {
                return DataManager.instance.m_ResearchList[i].Level;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first matching upgrade's level, or 0 if none matches. Asking for "ADD_AA_RANGE"
    /// also matches an entry named "ATK_AA_RANGE", whichever comes first in the list.
    /// </summary>
    public int getUpgradeLevel(string kind)
    {
        for (int i = 0; i < DataManager.instance.m_UpgradeList.Count; i++)
        {
            if ((DataManager.instance.m_UpgradeList[i].Upgrade_Name.Equals(kind))
                || (kind.Equals("ADD_AA_RANGE") && DataManager.instance.m_UpgradeList[i].Upgrade_Name.Equals("ATK_AA_RANGE")))
            {
                return DataManager.instance.m_UpgradeList[i].Level;
            }
        }
        return 0;
    }

    public void removeGaurdList(Transform target)
    {
        m_MeteorGaurd.removeList(target);
    }

    public void SaveEarthStatus()
    {
        m_Earth.SaveEarthStatus();
    }

    /// <summary>
    /// GameObject.Find sees only active objects, and instantiated objects carry the "(Clone)"
    /// suffix. The button is therefore enabled while any UFO, battleship or monster is active, and
    /// disabled otherwise.
    /// </summary>
    public void checkUseSpaceFighter()
    {
        if (m_isSpButtonOn[0])
        {
            if (GameObject.Find(UFO+CLONE) != null || GameObject.Find(ALIENBATTLESHIP+CLONE) != null || GameObject.Find(MONSTER+CLONE) != null)
            {
                m_SAButton[0].setEnable(true);
            }
			else
			{
                m_SAButton[0].setEnable(false);
			}
		}
    }

    /// <summary>
    /// Same check for the robot button, which counts only monsters.
    /// </summary>
    public void checkUseRobot()
    {
        if (m_isSpButtonOn[1])
        {
            if (GameObject.Find(MONSTER+CLONE) != null)
            {
                m_SAButton[1].setEnable(true);
            }
            else
            {
                m_SAButton[1].setEnable(false);
            }
        }
    }
    
    /// <summary>
    /// Going to background saves with dt -1: no waits, no enemy list, but graph and damage data are
    /// written. On return, DataManager restarts and the game is paused again if a popup was open.
    /// </summary>
    void OnApplicationPause( bool pause )
    {
        if (pause)
        {
            SaveGame(-1f);
        }
        else
        {
            DataManager.instance.onRestart();

            if (m_isPopup)
            {
                Pause(true);
            }
        }
    }

    /// <summary>
    /// dt 0 makes Save write everything, including the enemy list, and then kill the process.
    /// </summary>
    void OnApplicationQuit()
	{
        Debug.Log( "Unity Mono QuitGame Save" );
		SaveGame(0f);
	}

    /// <summary>
    /// Starts the coroutine by its string name, so the name "Save" must stay in step with the
    /// method below. The default 0.1 adds short waits and skips the full-save branch.
    /// </summary>
    public void SaveGame(float dt = 0.1f)
	{
		StartCoroutine( "Save", dt );
	}

    /// <summary>
    /// Shows the save indicator and pauses during the save. Earth status, event data and the
    /// survival-day pref are written every time. The branch for dt &lt;= 0 adds enemies (only when
    /// dt is 0), graph data and the damage list.
    /// </summary>
    IEnumerator Save(float dt)
    {
        m_Save.SetActive(true);
        Pause(true);

        if (dt > 0f)
        {
            yield return new WaitForSeconds(dt);
        }

        Debug.Log("Unity Mono Save EarthStatus Start");
        m_Earth.SaveEarthStatus();
        Debug.Log("Unity Mono Save EarthStatus Complete");
        m_Earth.SaveEventData();
        Debug.Log("Unity Mono Save Event Complete");

        if (dt <= 0f)
        {
            if( dt == 0f )
            {
                SaveLastEnemy();
            }
            Debug.Log("Unity Mono Save LastEnemy Complete");
            m_Earth.SaveEarthGraphData();
            Debug.Log("Unity Mono Save Graph Complete");
            DataManager.instance.SaveDamageList();
        }

        Debug.Log("Unity Mono Save Pref Start");
        PlayerPrefs.SetInt("Last_Servive_Date", m_Earth.m_Date - m_Earth.getStartDate());
        Debug.Log("Unity Mono Save Pref End");

        yield return new WaitForSeconds(dt);

        m_Save.SetActive(false);
        // Restores pause to whether a popup is open, rather than to the state before saving.
        Pause(m_isPopup);

        // After a quit save the process is killed at once, so nothing after this runs.
        if (dt == 0f)
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }

	/// <summary>
	/// Writes one record per enemy in m_EnemyList and then empties the list. Start's restore
	/// depends on the kind name and the position-or-rotation choice made here.
	/// </summary>
	public void SaveLastEnemy()
	{
		DataManager.instance.m_LastTargetList.Clear();

		for( int i = 0 ; i < m_EnemyList.Count ; i++ )
		{
			Enemy enemy = m_EnemyList[i].GetComponent<Enemy>();
			Vector3 position = enemy.transform.localPosition;

            // Enemies parented at a zero local position (UFOs, battleships, monsters) are placed
            // by rotation, so their euler angles are stored in place of position.
            if (position.Equals(Vector3.zero))
            {
                position = enemy.transform.localEulerAngles;
            }

            DataManager.instance.SaveLastTarget( 
				                                    m_EnemyList[i].name.Split(new char[]{'('})[0],//KIND
				                                    position.x.ToString(),//POS X
				                                    position.y.ToString(),//POS Y
				                                    position.z.ToString(),//POS Z
				                                    enemy.getHP());//HP
		}
		
		DataManager.instance.SaveLastTarget();
		
		m_EnemyList.Clear();
	}
	
	/// <summary>
	/// Each decrease is queued and gets its own DamageView coroutine, so several hits show as
	/// separate labels in arrival order.
	/// </summary>
	public void setPopulationMinus( long decrease )
	{
		m_DamageList.Add( decrease );
		m_DamageView.Add( StartCoroutine( DamageView()));
	}
	
	/// <summary>
	/// Takes the oldest queued value, shows it as "-" plus the comma-grouped number in the
	/// population slot, and after 0.5 s removes and stops the oldest coroutine handle. The handle
	/// is added after StartCoroutine returns, which happens before the 0.5 s wait ends, so the list
	/// is filled by then.
	/// </summary>
	IEnumerator DamageView()
    {
        if (m_DamageList.Count > 0)
        {
            GameObject gameobject = OPManager.getGameObject<Population_Minus>();
            gameobject.transform.parent = m_Population_Slot;
            gameobject.transform.localPosition = Vector3.zero;
            gameobject.transform.localScale = Vector3.one;

            gameobject.GetComponent<UILabel>().text = "-" + setComma(m_DamageList[0].ToString());

            m_DamageList.RemoveAt(0);

            yield return new WaitForSeconds(0.5f);

            Coroutine co = m_DamageView[0];
            m_DamageView.RemoveAt(0);
            StopCoroutine(co);
        }
    }

	/// <summary>
	/// Builds the string from the last digit backwards, putting a comma before every digit at
	/// positions 4, 7, 10 from the right. Example "1234567": i=4 gives "4,567" and i=7 gives
	/// "1,234,567". An empty string returns empty.
	/// </summary>
	public string setComma(string number)
	{
		string result = string.Empty;

		for (int i = 1; i <= number.Length; i++)
		{
			if (i > 1 && i % 3 == 1)
			{
				result = number[number.Length - i] + "," + result;
			}
			else
			{
				result = number[number.Length - i] + result;
			}
		}
		
		return result;
	}
	
    /// <summary>
    /// DataManager decides whether an event fires for this condition and values. A non-null result
    /// opens the news panel and has its effect applied once.
    /// </summary>
    public void isEvent(int condition_type, float value, float value2 = 0)
	{
        DataManager.Event eventData = DataManager.instance.isEventPlay(condition_type, value, value2);
		if (eventData != null)
		{
            m_NewsPanel.gameObject.SetActive(true);
            m_NewsPanel.setEvent(eventData);

            dispatchEvent(eventData);
		}
	}

    /// <summary>
    /// value multiplies effect_value, so effect_value 500 with value 1 adds 500 and value -1
    /// subtracts it. Effect types other than 1 to 6 change nothing.
    /// </summary>
    public void dispatchEvent(DataManager.Event even, int value = 1)
    {
        switch (even.effect_type)
        {
            //인구수 증/감
            case 1:
                m_Earth.m_Population    += (long)even.effect_value * value;
                m_Population.text       = m_Earth.m_Population.ToString();
                break;
            
            //인구수 증/감 %
            case 2:
                m_Earth.m_PopulationPercent +=  even.effect_value * value;
				m_Population.text	= m_Earth.m_Population.ToString();
                break;
            
            //경제력 증/감
            case 3:
                m_Earth.m_Money += even.effect_value * value;
				m_Money.text    = string.Format("{0:0.00}B$", m_Earth.m_Money);
                break;
            
            //경제력 증/감 %
            case 4:
   				m_Earth.m_MoneyPercent += even.effect_value * value;
				m_Money.text            = string.Format("{0:0.00}B$", m_Earth.m_Money);
                break;
            
            //온도 증/감
            case 5:
                m_Earth.m_Temperature += even.effect_value * value;
                m_Temperature.text = string.Format("{0:0.00}℃", m_Earth.m_Temperature);
                break;
            
            //연구점수 증/감
            case 6:
   				m_Earth.m_ResearchPoint += (int)even.effect_value * value;
                m_ResearchPoint.text     = m_Earth.m_ResearchPoint.ToString();
                break;
        }

    }

    /// <summary>
    /// Pauses, stores days survived, and reports survival, max money and max population in a chain
    /// where each report runs only after the previous one succeeds. The result page opens on every
    /// path, whether or not a report succeeds.
    /// </summary>
    public void GameOver()
	{
		Pause( true );

        string leaderboardID = (DataManager.instance.m_isHardMode ? 
        "LEADERBOARD_ID_HARD_SURVIVAL" :
        "LEADERBOARD_ID_SURVIVAL");

		PlayerPrefs.SetInt("Last_Servive_Date", m_Earth.m_Date - m_Earth.getStartDate());
		
		long lastDate  = m_Earth.PassDate();

        // Scores are reported only when a nickname is set. Otherwise the result page opens at
        // once.
        if (DataManager.instance.m_NickName.Length > 0)
        {
            Social.ReportScore(lastDate, leaderboardID, (bool success) =>
            {
                if (success)
                {	
                    Social.ReportScore((long)m_Earth.m_MaximumMoney, "LEADERBOARD_ID_MAX_MONEY", (bool success2) =>
                    {
                        if( success2 )
                        {
                            Social.ReportScore(m_Earth.m_MaximumPopulation, "LEADERBOARD_ID_MAX_POPULATION", (bool success3) =>
                            {
                                if (success3)
                                {
                                    m_ResultPage.gameObject.SetActive(true);
                                }
                                else
                                {
                                    m_ResultPage.gameObject.SetActive(true);
                                }
                            });
                        }
                        else
                        {
                            m_ResultPage.gameObject.SetActive(true);
                        }
                    });
                }
                else
                {
                    m_ResultPage.gameObject.SetActive(true);
                }
            });
        }
        else
        {
            m_ResultPage.gameObject.SetActive(true);
        }

        // In the Windows editor the result page is opened directly, without waiting for the score
        // callbacks.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            m_ResultPage.gameObject.SetActive(true);
        }
        // Pools are cleared right after the reports start, not after their callbacks.
        OPManager.setClear();
    }

	public void MainScene()
	{
		DataManager.instance.ChangeScene( Defines.MAIN_SCENE );
	}

    /// <summary>
    /// Sum of all upgrade levels, not the number of distinct upgrades. Levels 2, 0 and 3 give 5.
    /// </summary>
    public int getUpgradeCount()
    {
        int count = 0;
        for (int i = 0; i < DataManager.instance.m_UpgradeList.Count; i++)
        {
            count += DataManager.instance.m_UpgradeList[i].Level;
        }

        return count;
    }

    public int getResearchCount()
    {
        int count = 0;
        for (int i = 0; i < DataManager.instance.m_ResearchList.Count; i++)
        {
            count += DataManager.instance.m_ResearchList[i].Level;
        }

        return count;
    }

    public void onShare(bool isTwitter)
    {
        AndroidManager.Instance.Share(isTwitter);
        ServerManager.instance.AchieveShare(1);
    }

    /// <summary>
    /// With no stored explosions the call shares instead, with the same share achievement as
    /// onShare. Otherwise it plays a flash: scale to 40 over 0.3 s and a 0.15 s ping-pong fade,
    /// with onBlinkEnd hiding the object when scaling finishes.
    /// </summary>
    public void setAllEnemyDestroy(bool isTwitter)
    {
        if (m_ExplosionCount == 0)
        {	
            AndroidManager.Instance.Share(isTwitter);
            ServerManager.instance.AchieveShare(1);
        }
        else
        {
            m_BlinkObject.SetActive(true);
            m_BlinkObject.transform.localScale = Vector3.zero;
            m_BlinkObject.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0f);
            
            TweenScale scale = TweenScale.Begin(m_BlinkObject, 0.3f, new Vector3(40f, 40f, 40f));
            TweenAlpha alpha = TweenAlpha.Begin(m_BlinkObject, 0.15f, 1f);
            alpha.style      = UITweener.Style.PingPong;
            scale.eventReceiver = this.gameObject;
            scale.callWhenFinished = "onBlinkEnd";
            // Each enemy is hit for its own MaxHp. The loop runs from the end, so it stays valid
            // if an enemy drops out of m_EnemyList while handling "Attacked".
            for (int i = m_EnemyList.Count - 1; i >= 0; i--)
            {
                float maxHp = m_EnemyList[i].GetComponent<Enemy>().MaxHp;
                m_EnemyList[i].SendMessage("Attacked", maxHp);
            }

            // One explosion is used, and the new count is saved to prefs and shown at once.
            m_ExplosionCount--;
            PlayerPrefs.SetInt("Explosion", m_ExplosionCount);
            m_lbExplosionCount.text = m_ExplosionCount.ToString();
        }
    }

    public void onBlinkEnd(UITweener tw)
    {
        tw.gameObject.SetActive(false);
    }

    /// <summary>
    /// The speed button's sprite name has three '_'-separated parts, the third being the speed.
    /// While that part is "0" the tap does nothing. Otherwise m_SpeedTrigger cycles 1→2→3→1 and is
    /// written back as the third part. A name with fewer than three parts throws.
    /// </summary>
    public void setGameSpeed()
    {
        string[] speed = m_SpeedButtonImage.normalSprite.Split(new char[]{'_'});
        if (speed[2].Equals("0"))
        {
            return;
        }

        m_SpeedTrigger = m_SpeedTrigger + 1;
        if (m_SpeedTrigger > 3)
        {
            m_SpeedTrigger = 1;
        }

        m_SpeedButtonImage.normalSprite = string.Format("{0}_{1}_{2}", speed[0], speed[1], m_SpeedTrigger);
    }

    /// <summary>
    /// Sets the speed part of the sprite name to 1 without touching m_SpeedTrigger. Start calls it
    /// when the booster flag is stored.
    /// </summary>
    public void onSpeedBooster()
    {
        string[] speed = m_SpeedButtonImage.normalSprite.Split(new char[]{'_'});
        m_SpeedButtonImage.normalSprite = string.Format("{0}_{1}_1", speed[0], speed[1]);
    }

    /// <summary>
    /// Marks auto research on in the button's sprite name and shows the auto research object.
    /// </summary>
    public void onAutoResearch()
    {
        string[] autoResearch = m_AutoResearchButtonImage.normalSprite.Split(new char[]{'_'});
        m_AutoResearchButtonImage.normalSprite = string.Format("{0}_{1}_1", autoResearch[0], autoResearch[1]);
        m_AutoResearch.SetActive(true);
    }

    /// <summary>
    /// type 0 is auto research and type 1 the speed booster. The call stops unless that button's
    /// third sprite-name part is "0". On Android it pauses and opens the purchase popup with texts
    /// looked up by key. On other platforms it sets the feature on directly through DataManager.
    /// </summary>
    public void onIABPopup(string title, string text, int type)
    {
        if (type == 0)
        {
            string[] autoResearch = m_AutoResearchButtonImage.normalSprite.Split(new char[]{'_'});
            if (!autoResearch[2].Equals("0"))
            {
                return;
            }
        }
        else if (type == 1)
        {
            string[] speed = m_SpeedButtonImage.normalSprite.Split(new char[]{'_'});
            if (!speed[2].Equals("0"))
            {
                return;
            }
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            Pause(true);
            m_IABPopup.gameObject.SetActive(true);

            string str = DataManager.instance.m_GameDataList[title];
            string txt = DataManager.instance.m_GameDataList[text];

            m_IABPopup.setPopup(str, txt, type);
        }
        else if (type == 0)
        {
            string[] autoResearch = m_AutoResearchButtonImage.normalSprite.Split(new char[]{'_'});
            m_AutoResearchButtonImage.normalSprite = string.Format("{0}_{1}_{2}", autoResearch[0], autoResearch[1], 1);
            
			DataManager.instance.AutoSetting();
		}
		else if (type == 1)
		{
			string[] speed = m_SpeedButtonImage.normalSprite.Split(new char[]{'_'});
			m_SpeedButtonImage.normalSprite = string.Format("{0}_{1}_{2}", speed[0], speed[1], m_SpeedTrigger);
			DataManager.instance.SpeedSetting();
		}
    }

    /// <summary>
    /// Unpauses, closes the popup, and starts the purchase of the item id for the given type.
    /// </summary>
    public void onIABBuy(int type)
    {
        Pause(false);
        m_IABPopup.gameObject.SetActive(false);

        if (type == 0)
        {
            AndroidManager.Instance.BuyItem("se_autoresearch");
        }
        else if (type == 1)
        {
            AndroidManager.Instance.BuyItem("se_speedbooster");
        }
    }

    public void onIABClose()
    {
        Pause(false);
        m_IABPopup.gameObject.SetActive(false);
    }

    public GameObject m_TutoArrow;
	/// <summary>
	/// Shows or hides the tutorial arrow. When showing it, the arrow is moved onto game button kind
	/// and its local transform is reset.
	/// </summary>
	public void TutoArrowSetting( int kind, bool isEnable )
    {
		m_TutoArrow.gameObject.SetActive( isEnable );

		if( isEnable )
		{
			m_TutoArrow.transform.parent = m_GameButton[kind].transform;
			m_TutoArrow.transform.localPosition = Vector3.zero;
			m_TutoArrow.transform.localEulerAngles = Vector3.zero;
			m_TutoArrow.transform.localScale = Vector3.one;
		}
	}

    public GameObject m_KarmaPopup;

	/// <summary>
	/// kind 0 puts the arrow on the research UI's tutorial slot and kind 1 on the upgrade UI's,
	/// flipped 180° on X. Other values do nothing.
	/// </summary>
	public void TutoArrowSetting2( int kind )
	{
		if( kind == 0 )
		{
			m_TutoArrow.gameObject.SetActive( true );
			m_TutoArrow.transform.parent = m_ResearchUI.TutoSlot();
			m_TutoArrow.transform.localPosition = Vector3.zero;
			m_TutoArrow.transform.localEulerAngles = new Vector3(180,0,0);
			m_TutoArrow.transform.localScale = Vector3.one;
		}
		else if( kind == 1 )
		{
			m_TutoArrow.gameObject.SetActive( true );
			m_TutoArrow.transform.parent = m_UpgradeUI.TutoSlot();
			m_TutoArrow.transform.localPosition = Vector3.zero;
			m_TutoArrow.transform.localEulerAngles = new Vector3(180,0,0);
			m_TutoArrow.transform.localScale = Vector3.one;
		}
	}

    public GameObject m_Save;
    /// <summary>
    /// Reports the same three scores as GameOver and opens the leaderboard only if all three
    /// succeed. It always uses the normal-mode survival board.
    /// </summary>
    public void onLeader()
    {
        Social.ReportScore(instance.m_Earth.PassDate(), "LEADERBOARD_ID_SURVIVAL", (bool success) =>
        {
            if (success)
            {
                Social.ReportScore((long)instance.m_Earth.m_MaximumMoney, "LEADERBOARD_ID_MAX_MONEY", (bool success2) =>
                {
                    if (success2)
                    {
                        Social.ReportScore(instance.m_Earth.m_MaximumPopulation, "LEADERBOARD_ID_MAX_POPULATION", (bool success3) =>
                        {
                            if (success3)
                            {
                                ServerManager.instance.OpenLeader();
                            }
                        });
                    }
                });
            }
        });
    }
    
    public void onAchieve()
    {
        ServerManager.instance.OpenAchieve();
    }

    /// <summary>
    /// Opens the community web page in the system browser.
    /// </summary>
    public void onCommunity()
    {
        Application.OpenURL("https://community.example/SaveEarth");
    }
}
