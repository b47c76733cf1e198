/*
 * Simulates the planet as a Unity component. Each frame, Update gathers time into ticks that grow
 * population and money and apply drought, typhoon and food-shortage losses, while the object's
 * spin around its y axis moves the day counter forward through addDate. addDate derives the
 * day-based state (temperature, invasion flags, damage streaks, autosave), and getDate, getMonth
 * and getDay turn m_Date into calendar values through the shared m_Days table. Attack methods
 * called from outside subtract population, log the loss in DataManager and raise
 * GameManager.isEvent codes. Start must run first: it seeds defaults, restores lifetime counters
 * from PlayerPrefs and any loaded save, then schedules the first disasters.
 */
using UnityEngine;

public class Earth : MonoBehaviour {
	
	/// <summary>
	/// Day count the game begins on; elapsed-day scaling for meteor timing, attack damage, the
	/// temperature trend and PassDate subtracts this from m_Date.
	/// </summary>
	private const int START_DATE = 737806;
	/// <summary>
	/// Baseline temperature; disaster intervals shrink, and drought, typhoon and food losses grow,
	/// in proportion to m_Temperature divided by this value.
	/// </summary>
	private const float DEFAULT_TEMPERATURE = 16;
	private const long BILLION = 1000000000;
	private const long MILLION = 1000000;
	
	/// <summary>
	/// Event codes passed as the first argument of GameManager.isEvent, grouped by range: single
	/// digits for stats, 11-14 for damage, 21-25 for kills, 101-102 for streaks, 201-202 for counts
	/// and 301 for disasters.
	/// </summary>
	public const int POPULATION_UP = 1;
	public const int POPULATION_DOWN = 2;
	public const int MONEY_UP = 3;
	public const int MONEY_DOWN = 4;
	public const int TEMPERATURE = 5;
	public const int RESEARCH_TOTAL = 6;
	public const int EVENT_DAY = 7;
	public const int ANNIVERSARY = 8;
	public const int METEOR_DAMAGE = 11;
	public const int UFO_DAMAGE = 12;
	public const int BATTLESHIP_DAMAGE = 13;
	public const int MONSTER_DAMAGE = 14;
	public const int METEOR_DESTROY = 21;
	public const int UFO_DESTROY = 22;
	public const int BATTLESHIP_DESTROY = 23;
	public const int MONSTER_DESTROY = 24;
	public const int SLIME_DESTROY = 25;
	public const int NON_DAMAGED_DAY = 101;
	public const int DAMAGED_DAY = 102;
	public const int UPGRADE_COUNT = 201;
	public const int RESEARCH_COUNT = 202;
	public const int DISASTER = 301;
	
	public int m_Date;
	public float m_Temperature;
	public float m_Money;
	public long m_Population;
	/// <summary>
	/// Setting this property also reports the new total to ServerManager.AchieveDeath; the attack
	/// and disaster methods write m_TotalDeath directly, so they add deaths without that report.
	/// </summary>
	public long totalDeath
	{
		get{return m_TotalDeath;}
		set{
			m_TotalDeath = value;
			ServerManager.instance.AchieveDeath(m_TotalDeath);
		}
	}
	/// <summary>
	/// Unspent points; UseResearchPoint moves points from here into m_UsedResearchPoint, and
	/// addDate reports the sum of both as RESEARCH_TOTAL.
	/// </summary>
	public int m_ResearchPoint;
	public int m_UsedResearchPoint;
	public int m_Economy_Level;
	public int m_AutoWeapon_Level;
	public int m_Delivery_Level;
	public int m_Medical_Level;
	public int m_FoodSolve_Level;
	public int m_Peace_Level;
	public int m_Missile_Level;
	public int m_WaterLack_Level;
	public int m_Disaster_Level;
	public int m_Nuclear_Missile_Level;
	public int m_AA_Laser_Level;
	public int m_Space_Fighter_Level;
	public int m_Robot_Level;
	public int m_GTA_Missile_Level;
	public int m_Satelite_Level;
	public int m_Super_EMP_Level;
	public int m_National_Defense_Level;
	public int m_Meteor_Level;
	public int m_Alien_Research_Level;
	public int m_Space_Ability_Level;
	public int m_Space_Steal_Level;
	
	// UFO 침공
	// 외계행성 침공
	// 괴수 침공
	public bool m_isUFO;
	/// <summary>
	/// Like m_isUFO above and m_isSlime below, recomputed every day in addDate by comparing m_Date
	/// with a fixed threshold; the slime flag also requires hard mode.
	/// </summary>
	public bool m_isAlienBattleShip;
	public bool m_isMonster;
	// 슬라임 침공
	public bool m_isSlime;
	
	/// <summary>
	/// addDate sets this to the day before its increment; getDate and getMonth recompute only when
	/// it differs from m_Date, otherwise getDate returns the cached m_stLastDate.
	/// </summary>
	private int m_LastDate;
	private string m_stLastDate;
	/// <summary>
	/// Month lengths walked by getDate, getMonth and getDay; entry 1 is rewritten to 28 or 29 on
	/// each step of every walk, so the array is shared mutable state.
	/// </summary>
	private int[] m_Days = new int[]{31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
	/// <summary>
	/// Random-walk part of the temperature, kept within -1..1 by ChangeTemperature.
	/// </summary>
	private float m_TempChange;
	/// <summary>
	/// Per-period graph accumulators for births, deaths by cause, revenue and weapon spending;
	/// StackGraphData and SaveEarthGraphData hand them to DataManager and then zero them.
	/// </summary>
	private long m_Delivery;
	private long m_Natural_Death;
	private long m_Accidental_Death;
	private long m_Warming_Death;
	private float m_Revenue;
	private float m_Missile_Cost;
	private float m_AA_Cost;
	private float m_Fighter_Cost;
	private float m_Robot_Cost;
	
	/// <summary>
	/// Attack counters add up the population each kind of attack has removed; the slime pair is
	/// persisted through PlayerPrefs and the others through DataManager in SaveEventData.
	/// </summary>
	public float m_MeteorCrashCount;
	public float m_UFOAttackCount;
	public float m_SlimeAttackCount;
	public float m_BattleShipAttackCount;
	public float m_MonsterAttackCount;
	public float m_MeteorDestroyCount;
	public float m_UFODestroyCount;
	public float m_SlimeDestroyCount;
	public float m_BattleShipDestroyCount;
	public float m_MonsterDestroyCount;
	/// <summary>
	/// Consecutive days with and without damage; each addDate increments one and zeroes the other.
	/// </summary>
	public float m_DamageChainDate;
	public float m_NonDamageChainDate;
	
	/// <summary>
	/// Percentage bonuses stacked onto births and income, so 10 multiplies them by 1.1.
	/// </summary>
	public float m_PopulationPercent;
	public float m_MoneyPercent;
	/// <summary>
	/// Set by any attack method during the day and cleared by addDate once the streaks have been
	/// updated.
	/// </summary>
	private bool m_isDamaged = false;
	
	/// <summary>
	/// Lifetime records kept in PlayerPrefs across games; the long values are stored as strings and
	/// parsed back in Start.
	/// </summary>
	public long m_MaximumPopulation;
	public float m_MaximumMoney;
	public long m_AddPopulation;
	public float m_UseMoney;
	public int m_DestroyMoonCount;
	public int m_LaunchMissileCount;
	public int m_LaunchSpaceFighterCount;
	public int m_LaunchRobotCount;
	private long m_TotalDeath;
	
	/// <summary>
	/// m_iDrought, m_iFoodLack and m_iTyphoon hold the m_Date on which each schedule was last reset
	/// or a typhoon began; m_iNextDrought and m_iNextFoodLack are waits in days from those days;
	/// m_iStartDrought is the start day of a running drought, 0 when none runs; the m_iRemain
	/// fields are durations in days.
	/// </summary>
	public int m_iDrought;
	public int m_iTyphoon;
	public int m_iFoodLack;
	public int m_iStartDrought;
	public int m_iNextDrought;
	public int m_iNextFoodLack;
	public int m_iRemainDrought;
	public int m_iRemainTyphoon;
	
	/// <summary>
	/// True while a typhoon may still begin in the current season window; cleared when one starts
	/// and set again only once the month leaves the window.
	/// </summary>
	public bool m_isTyphoon;
	/// <summary>
	/// Seconds gathered toward the next simulation tick.
	/// </summary>
	private float TimeChecker;
	/// <summary>
	/// Ticks counted since the last sea-level roll.
	/// </summary>
	private int Disaster;
	
	void Start()
	{
		// A fresh game starts at 5 billion people and 30 money; a loaded save replaces these in
		// setState below.
		m_Date = START_DATE;
		m_Temperature = DEFAULT_TEMPERATURE;
		m_Population = 5 * BILLION;
		// 시작 자금
		m_Money = 30f;

		// Seeds "0" when a key is missing or empty so the long.Parse calls below always get a
		// number; float and int keys need no seeding because PlayerPrefs returns 0 for missing
		// ones.
		if(PlayerPrefs.GetString("Maximum_Population").Length == 0)
		{
			PlayerPrefs.SetString("Maximum_Population", "0");
		}
		if(PlayerPrefs.GetString("Add_Population").Length == 0)
		{
			PlayerPrefs.SetString("Add_Population", "0");
		}
		if(PlayerPrefs.GetString("Total_Death").Length == 0)
		{
			PlayerPrefs.SetString("Total_Death", "0");
		}
		
		m_MaximumPopulation = long.Parse(PlayerPrefs.GetString("Maximum_Population"));
		m_MaximumMoney = PlayerPrefs.GetFloat("Maximum_Money");
		m_AddPopulation = long.Parse(PlayerPrefs.GetString("Add_Population"));
		m_TotalDeath = long.Parse(PlayerPrefs.GetString("Total_Death"));
		m_UseMoney = PlayerPrefs.GetFloat("Use_Money");
		
		m_DestroyMoonCount = PlayerPrefs.GetInt("Destroy_Moon");
		m_LaunchMissileCount = PlayerPrefs.GetInt("Launch_Missile_Count");
		m_LaunchSpaceFighterCount = PlayerPrefs.GetInt("Launch_SpaceFighter_Count");
		m_LaunchRobotCount = PlayerPrefs.GetInt("Launch_Robot_Count");
		
		m_SlimeAttackCount = PlayerPrefs.GetFloat("Slime_Damage");
		m_SlimeDestroyCount = PlayerPrefs.GetFloat("Slime_Destroy");
		
		// DB load를 했을 경우 setState
		if(DataManager.instance.m_DBLoad)
		{
			// setState also adds the karma bonus, and setEventData reads the saved counters in the
			// order SaveEventData writes them.
			setState(DataManager.instance.m_EarthStatus);
			setEventData();
		}
		// Scheduling runs after the restore so that the intervals use the loaded m_Date and
		// m_Temperature.
		CulcMeteorTime();
		setDrought();
		setFoodLack();
		setTyphoon();
		// m_isTyphoon true lets the first in-season roll start a typhoon; m_iTyphoon is only read
		// after a typhoon has started.
		m_iTyphoon = 0;
		m_isTyphoon = true;
	}
	
	public int getStartDate()
	{
	    return START_DATE;
	}
	
	void Update ( )
	{
		// While paused neither ticks nor rotation advance, so the day counter stops too.
		if(GameManager.instance.m_isPause)
			return;
		TimeChecker += Time.deltaTime;
		// A tick fires once more than 1/m_SpeedTrigger seconds have gathered, e.g. every 0.5 s at
		// speed 2; the counter resets to zero rather than carrying the remainder.
		if(TimeChecker > (1f/GameManager.instance.m_SpeedTrigger))
		{
			// Counts ticks for the sea-level roll below, which runs outside this block but only
			// when the count passes 4.
			Disaster++;
			TimeChecker = 0f;
			IncreasePopulation();
			IncreaseMoney();
			// 가뭄
			if(m_Date-m_iDrought >= m_iNextDrought)
			{
				// Days since setDrought reached the wait: the first tick starts a drought with a
				// 15-29 day length, stamps its start day and damages once; later ticks keep
				// damaging until the length has passed.
				if(m_iStartDrought == 0)
				{
					GameManager.instance.m_DroughtIcon.SetActive(true);
					Drought();
					m_iRemainDrought = UnityEngine.Random.Range(15,30);
					GameManager.instance.isEvent(Earth.DISASTER,1,0);
					m_iStartDrought = m_Date;
				}
				else if((m_Date-m_iStartDrought) < m_iRemainDrought && m_iStartDrought>0)
				{
					Drought();
				}
				// Damage runs while fewer than m_iRemainDrought days have passed since the start;
				// a new wait is scheduled only once more than that many have passed.
				if((m_Date-m_iStartDrought) > m_iRemainDrought)
				{
					m_iStartDrought=0;
					setDrought();
				}
			}
			
			// 태풍
			if(getMonth(m_Date) >= 7 && getMonth(m_Date) <= 9 || getMonth(m_Date) >= 2 && getMonth(m_Date) <= 4)
			{
				// && binds tighter than ||, so the window is months 7-9 or 2-4; while armed, every
				// tick in the window has an even chance to start a typhoon.
				if(m_isTyphoon == true)
				{
					int Random = UnityEngine.Random.Range(0,2);
					if(Random == 1)
					{
						GameManager.instance.isEvent(Earth.DISASTER,2,0);
						m_iTyphoon = m_Date;
						// Random.Range with ints excludes the upper bound, so a typhoon lasts 5 to
						// 9 days.
						m_iRemainTyphoon = UnityEngine.Random.Range(5,10);
						m_isTyphoon = false;
					}
				}
			}
			else
			{
				m_isTyphoon = true;
			}
			// Typhoon damage is applied on every tick, not once per day, for as long as the
			// typhoon lasts.
			if(m_isTyphoon == false && (m_Date - m_iTyphoon) < m_iRemainTyphoon)
			{
				GameManager.instance.m_TyphoonIcon.SetActive(true);
				Typhoon();
			}
			else if(m_isTyphoon == false && (m_Date-m_iTyphoon) >= m_iRemainTyphoon)
			{
				// After it ends, setTyphoon resets the timers, but m_isTyphoon stays false, so no
				// second typhoon starts until the window has closed and reopened.
				setTyphoon();
			}
			
			// 식량부족
			if(m_Date-m_iFoodLack >= m_iNextFoodLack)
			{
				// Once the wait since setFoodLack has passed, each tick raises the disaster event,
				// shows the icon and applies FoodLack.
				GameManager.instance.isEvent(Earth.DISASTER,3,0);
				GameManager.instance.m_FoodLackIcon.SetActive(true);
				FoodLack();
			}
		}
		
		// 해수면 상승 (조건 기온)
		if(Disaster > 4)
		{
			// Every fifth tick rolls 30%, and the loss applies only above 19 degrees.
			Disaster = 0;
			if(UnityEngine.Random.Range(0,100) < 30)
			{
				if(m_Temperature > DEFAULT_TEMPERATURE + 3)
				{
					SeaLevelRise();
				}
			}
		}
		
		Vector3 cachedEulerAngles = transform.localEulerAngles;
		// Spins 72 degrees per second times the speed, so a full turn takes 5/speed seconds, and
		// passing 360 adds a day; at speed 1 about five ticks fall in one day, which matches the
		// /5 in the per-tick income and population formulas.
		cachedEulerAngles.y = cachedEulerAngles.y + Time.deltaTime * 360 / 5.0f * GameManager.instance.m_SpeedTrigger;
		if(cachedEulerAngles.y > 360)
		{
			addDate();
		}
		transform.localEulerAngles = cachedEulerAngles;
		
		// 인구수에 따른 지구의 색상 변화
		float earthColor = m_Population/MILLION / 5000f;
		// Integer division first turns the population into whole millions, so 5 billion gives 1
		// (white) and 2.5 billion gives 0.5, tinting the planet redder as people are lost.
		GetComponent<Renderer>().materials[0].color = new Color(1f, earthColor, earthColor, 1);
		// Any population under one million divides down to 0, which ends the game.
		if(earthColor <= 0)
		{
			GameManager.instance.GameOver();
		}
	}
	
	public void setDrought()
	{
		GameManager.instance.m_DroughtIcon.SetActive(false);
		// The wait scales inversely with temperature: at 16 degrees it is 60-89 days, and at 20
		// degrees it is 48-71.
		m_iNextDrought = UnityEngine.Random.Range((int)(60 * (DEFAULT_TEMPERATURE / m_Temperature)), (int)(90 * (DEFAULT_TEMPERATURE / m_Temperature)));
		m_iRemainDrought = UnityEngine.Random.Range(15,30);
		m_iDrought = m_Date;
	}
	
	public void setTyphoon()
	{
		GameManager.instance.m_TyphoonIcon.SetActive(false);
		m_iRemainTyphoon = 0;
		m_iTyphoon = m_Date;
	}
	
	public void setFoodLack()
	{
		GameManager.instance.m_FoodLackIcon.SetActive(false);
		// Same scaling as setDrought over 30-45: at 16 degrees the wait is 30-44 days.
		m_iNextFoodLack = UnityEngine.Random.Range((int)(30 * (DEFAULT_TEMPERATURE / m_Temperature)), (int)(45 * (DEFAULT_TEMPERATURE / m_Temperature)));
		m_iFoodLack = m_Date;
	}
	
	public void Pause(bool isPause)
	{
		if(isPause)
		{
			// Stops or resumes the Animation component on this object.
			GetComponent<Animation>().Stop();
		}
		else
		{
			GetComponent<Animation>().Play();
		}
	}
	
	public int getResearchLevel(string kind)
	{
		// Linear search by name that returns the first match's level, or 0 when the name is
		// absent; the tick formulas call these lookups several times on every tick.
		for(int i = 0 ; i < DataManager.instance.m_ResearchList.Count ; i++)
		{
			if(DataManager.instance.m_ResearchList[i].Research_Name.Equals(kind))
			{
				return DataManager.instance.m_ResearchList[i].Level;
			}
		}
		return 0;
	}
	
	public int getUpgradeLevel(string kind)
	{
		for(int i = 0 ; i < DataManager.instance.m_UpgradeList.Count ; i++)
		{
			if(DataManager.instance.m_UpgradeList[i].Upgrade_Name.Equals(kind))
			{
				return DataManager.instance.m_UpgradeList[i].Level;
			}
		}
		return 0;
	}
	
	private void IncreaseMoney()
	{
		// Income per tick is population over 400 million, times 7% per economy level, divided by
		// 5; for 5 billion people at level 0 that is 12.5 / 5 = 2.5 before the m_MoneyPercent
		// bonus.
		float Money = (m_Population/400000000.0f) * (1+(getUpgradeLevel("POLICY_ECONOMY") * 0.07f)) / 5;
		m_Money += Money * (1+(m_MoneyPercent/100.0f));
		// 장부용 일일 수입
		m_Revenue = Money * (1+(m_MoneyPercent/100.0f));
		
		// The AA upkeep of 0.4 is charged on every tick once the upgrade is owned, through
		// UseMoney so that it also counts toward total spending.
		if(getUpgradeLevel("ATK_AA") > 0)
		{
			float Cost = 0.4f;
			UseMoney(Cost);
			m_AA_Cost = Cost;
		}
		
		if(m_MaximumMoney < m_Money)
		{
			m_MaximumMoney = m_Money;
		}
		GameManager.instance.m_Money.text = string.Format("{0:0.00}B$", m_Money);
		
		GameManager.instance.isEvent(Earth.MONEY_UP, m_Money, 0);
		
		// Tuto 예산이 부족해서 연구소를 구매 못하는경우
		if(GameManager.instance.m_TutoCount[2] < 1 && m_Money >= 50)
		{
			// Tutorial hint shown once money reaches 50 while tutorial step 2 has not been done.
			GameManager.instance.TutoArrowSetting(1, true);
		}
	}
	
	public string getMoneyData()
	{
		return string.Format("{0:0.0}", m_Money);
	}
	
	/// <summary>
	/// The growth factor Peace is 100^(5,000,000 / thousands of people) times 0.01, capped at 1: it
	/// is 1 at or below 5 billion and 0.1 at 10 billion; under 1,000 people the float division by
	/// zero gives infinity and the cap keeps it at 1. Births start at 371,000, scaled by the policy
	/// level and m_PopulationPercent, and deaths at 170,000, cut by the medical, food and peace
	/// levels and floored at 0.
	/// </summary>
	private void IncreasePopulation()
	{
		// 지구 평화 p = min(100^(전쟁상수/지구인구수), 1)
		float Peace = Mathf.Min(Mathf.Pow(100, 5000000f/(m_Population/1000L)) * 0.01f, 1f);
		// 인구 변화치 = 지구 평화 * (전체 인구수 / 4000) / 1000000
		float Variation = Peace * (m_Population / 4000.0f / 1000000.0f);
		// 출생 증가치 = 371000 * 정책 보정 * 자동 증액치
		float Add = 371000 * (1f+(getUpgradeLevel("POLICY_POPULATION") * 0.07f)) * (1+(m_PopulationPercent/100.0f));
		// 사망 감소치 = 170000 * 정책 보정
		float Remove = Mathf.Max(170000 * (1-(getUpgradeLevel("POLICY_MEDICAL") * 0.05f)-(getUpgradeLevel("POLICY_FOOD") * 0.03f)-(getUpgradeLevel("POLICY_PEACE") * 0.03f) ), 0);
		// Worked example at 5 billion with no upgrades: Variation = 1.25, so net growth is
		// (long)(1.25 * 201,000) / 5 = 50,250 per tick, with 92,750 births and 42,500 natural
		// deaths; the cast truncates before the integer division by 5.
		m_Population += (long)(Variation * (Add - Remove)) / 5;
		m_Delivery += (long)(Variation * Add) / 5;
		m_Natural_Death += (long)(Variation * Remove) / 5;
		// Goes through the property, so AchieveDeath is reported on every tick.
		totalDeath += (long)(Variation * Remove) / 5;
		m_AddPopulation += (long)(Variation * Add) / 5;
		ServerManager.instance.AchieveBirth(m_AddPopulation);
		if(m_MaximumPopulation < m_Population)
		{
			m_MaximumPopulation = m_Population;
		}
		
		// The maximum is recorded before this clamp; the clamp keeps the displayed count and the
		// color check from going below zero.
		if(m_Population < 0)
		{
			m_Population = 0;
		}
		
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		
		// Event values for population are sent in thousands.
		GameManager.instance.isEvent(Earth.POPULATION_UP, m_Population/1000L, 0);
	}
	
	public void setState (string[] list)
	{
		// Field order matches the array SaveEarthStatus writes: date, temperature, money,
		// population, research points, used points.
		m_Date = int.Parse(list[0]);
		m_Temperature = float.Parse(list[1]);
		m_Money = float.Parse(list[2]);
		m_Population = long.Parse(list[3]);
		m_ResearchPoint = int.Parse(list[4]);
		m_UsedResearchPoint = int.Parse(list[5]);
		
		// Karma is capped at 10 from above only; each point adds 50 money and 15 research points,
		// so karma 4 gives +200 and +60, and anything over 10 gives +500 and +150.
		int NowKarma = (DataManager.instance.m_KarmaValue>10 ? 10:DataManager.instance.m_KarmaValue);
		float KarmaMoney = NowKarma*50;
		int KarmaPoint = NowKarma*15;
		m_Money += KarmaMoney;
		m_ResearchPoint += KarmaPoint;
		
		GameManager.instance.m_Date.text = getDate();
		GameManager.instance.m_Money.text = string.Format("{0:0.00}B$", m_Money);
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.m_ResearchPoint.text = m_ResearchPoint.ToString();
		
		// The research point box is visible only while unspent points remain.
		GameManager.instance.m_ResearchPointBox.SetActive(m_ResearchPoint>0);
	}
	
	public void setEventData()
	{
		// Indices 0-11 follow the order SaveEventData hands to DataManager; the slime counters are
		// read from PlayerPrefs in Start instead.
		m_MeteorCrashCount = float.Parse(DataManager.instance.m_EventData[0]);
		m_UFOAttackCount = float.Parse(DataManager.instance.m_EventData[1]);
		m_BattleShipAttackCount = float.Parse(DataManager.instance.m_EventData[2]);
		m_MonsterAttackCount = float.Parse(DataManager.instance.m_EventData[3]);
		m_MeteorDestroyCount = float.Parse(DataManager.instance.m_EventData[4]);
		m_UFODestroyCount = float.Parse(DataManager.instance.m_EventData[5]);
		m_BattleShipDestroyCount = float.Parse(DataManager.instance.m_EventData[6]);
		m_MonsterDestroyCount = float.Parse(DataManager.instance.m_EventData[7]);
		m_DamageChainDate = float.Parse(DataManager.instance.m_EventData[8]);
		m_NonDamageChainDate = float.Parse(DataManager.instance.m_EventData[9]);
		m_PopulationPercent = float.Parse(DataManager.instance.m_EventData[10]);
		m_MoneyPercent = float.Parse(DataManager.instance.m_EventData[11]);
	}
	
	public void addDate()
	{
		// The damage flag from the day that just ended decides which streak grows; only the
		// undamaged streak is reported to AchievePeace.
		if(m_isDamaged)
		{
			m_DamageChainDate++;
			m_NonDamageChainDate = 0;
			GameManager.instance.isEvent(Earth.DAMAGED_DAY, m_DamageChainDate, 0);
		}
		else
		{
			m_DamageChainDate = 0;
			m_NonDamageChainDate++;
			GameManager.instance.isEvent(Earth.NON_DAMAGED_DAY, m_NonDamageChainDate, 0);
			ServerManager.instance.AchievePeace((int)m_NonDamageChainDate);
		}
		if(getNowYear() > 2021)
		{
			ServerManager.instance.AchieveUpdate("ACHIEVEMENT_ID_PLACEHOLDER");
		}
		// Total_Date keeps counting across games in PlayerPrefs, independent of m_Date.
		int TotalDate = PlayerPrefs.GetInt("Total_Date");
		TotalDate++;
		PlayerPrefs.SetInt("Total_Date", TotalDate);
		ServerManager.instance.AchieveProceedDate(TotalDate);
		m_isDamaged = false;
		// m_LastDate is recorded before the increment so that the getDate call below rebuilds its
		// cached string for the new day.
		m_LastDate = m_Date;
		m_Date++;
		// The temperature uses the new m_Date, and StackGraphData then hands over and zeroes the
		// accumulators gathered during the day that ended.
		ChangeTemperature();
		GameManager.instance.m_Date.text = getDate();
		StackGraphData();
		
		// Each flag is recomputed every day, so loading an earlier m_Date turns the later
		// invasions off again.
		if(m_Date >= 737982)
		{
			m_isUFO = true;
		}
		else
		{
			m_isUFO = false;
		}
		if(m_Date >= 738212)
		{
			m_isAlienBattleShip = true;
		}
		else
		{
			m_isAlienBattleShip = false;
		}
		if(m_Date >= 738307)
		{
			m_isMonster = true;
		}
		else
		{
			m_isMonster = false;
		}
		if(m_Date >= 738105 && DataManager.instance.m_isHardMode)
		{
			m_isSlime = true;
		}
		else
		{
			m_isSlime = false;
		}

		// Daily stat events carry the new date, the temperature and all research points, spent or
		// not.
		GameManager.instance.isEvent(Earth.EVENT_DAY, m_Date , 0);
		GameManager.instance.isEvent(Earth.ANNIVERSARY, m_Date , 0);
		GameManager.instance.isEvent(Earth.TEMPERATURE, m_Temperature , 0);
		GameManager.instance.isEvent(Earth.RESEARCH_TOTAL, m_UsedResearchPoint+m_ResearchPoint , 0);
		
		// Autosaves on the first day of each month.
		if(getDay() == 1)
		{
			GameManager.instance.SaveGame(0.1f);
		}
		// Dispatches, with -1, every event whose isStayEnd test passes for the new date.
		for(int i = 0; i < DataManager.instance.m_EventList.Count; i++)
		{
			if(DataManager.instance.m_EventList[i].isStayEnd(m_Date))
			{
				GameManager.instance.dispatchEvent(DataManager.instance.m_EventList[i], -1);
			}
		}
	}
	
	private void ChangeTemperature()
	{
		// Random walk in steps of up to ±0.2, clamped to -1..1.
		m_TempChange = Mathf.Max(-1, Mathf.Min(1, m_TempChange + UnityEngine.Random.Range(-0.2f, 0.2f)));
		// 임시 기온 증가 0.0045도/1일
		// 기후 변화치 = 16(기본) + (-1~1)랜덤(기온 변화) + ((날짜-시작날짜)*0.0045)
		float addTemp = (m_Date - START_DATE) * 0.0045f;
		// The trend adds 0.0045 degrees per elapsed day on top of the walk: after 200 days the
		// temperature is 16.9 plus a value between -1 and 1.
		m_Temperature = DEFAULT_TEMPERATURE + m_TempChange + addTemp;
		GameManager.instance.m_Temperature.text = string.Format("{0:0.00}℃", m_Temperature );
	}
	
	/// <summary>
	/// Treats m_Date as a day count with a leap day in every fourth year: it removes the leap days,
	/// splits the rest into a year and a day of that year, then walks m_Days to find the month and
	/// day, formatted as "year.month.day".
	/// </summary>
	public string getDate()
	{
		if(m_LastDate != m_Date)
		{
			string date = "";
			int addYear = m_Date / 365;	// 누적 년도
			int addLeapYear = addYear / 4;	// 이전 윤년 수
			addYear = (m_Date - addLeapYear - 1) / 365;	// 평년 포함 년도 값
			int addCalcDate = (m_Date - addLeapYear - 1) % 365 + 1;	// 12월 31일 지난 날짜 수
			int month = 1;
			// 달을 배열로 받아 일수를 구한 뒤 해당 달로 이동하기 위함
			int i = 0;
			// Example with m_Date = 400: year 1, no leap days, day 35 of the year; January takes
			// 31, leaving 4, and 4 fits in February's 28, giving "1.2.4".
			while(addCalcDate > 0)
			{
				if(addYear % 4 == 0)
				{
					m_Days[1] = 29;
				}
				else
				{
					m_Days[1] = 28;
				}
				if(addCalcDate - m_Days[i] <= 0)
				{
					break;
				}
				else
				{
					addCalcDate = addCalcDate - m_Days[i];
					month++;
				}
				i++;
			}
			// 문자열로 만들기
			date = addYear + "." + month + "." + addCalcDate;
			m_stLastDate = date;
		}
		return m_stLastDate;
	}
	
	public int getNowYear()
	{
		// Same leap adjustment as getDate but without the -1, so on days where m_Date minus the
		// leap days is an exact multiple of 365 it returns one more than the year getDate shows.
		int addYear = m_Date / 365;	// 누적 년도
		int addLeapYear = addYear / 4;	// 이전 윤년 수
		addYear = (m_Date - addLeapYear) / 365;	// 평년 포함 년도 값
		return addYear;
	}
	
	public int getYear(int date)
	{
		// getNowYear's formula applied to a given day count instead of m_Date.
		int addYear = date / 365;	// 누적 년도
		int addLeapYear = addYear / 4;	// 이전 윤년 수
		addYear = (date - addLeapYear) / 365;	// 평년 포함 년도 값
		return addYear;
	}
	
	public int getMonth(int date)
	{
		// Repeats getDate's month walk on m_Date, returning the month number.
		int month = 1;
		if(m_LastDate != m_Date)
		{
			int addYear = m_Date / 365;	// 누적 년도
			int addLeapYear = addYear / 4;	// 이전 윤년 수
			addYear = (m_Date - addLeapYear - 1) / 365;
			int addCalcDate = (m_Date - addLeapYear - 1) % 365 + 1;	// 12월 31일 지난 날짜 수
			
			
			int i = 0;
			while(addCalcDate > 0)
			{
				if(addYear % 4 == 0)
				{
					m_Days[1] = 29;
				}
				else
				{
					m_Days[1] = 28;
				}
				if(addCalcDate - m_Days[i] <= 0)
				{
					break;
				}
				else
				{
					addCalcDate = addCalcDate - m_Days[i];
					month++;
				}
				i++;
			}
		}
		return month;
	}
	
	// 일
	public int getDay()
	{
		// Same walk as getDate, returning the day of the month that remains after the earlier
		// months are subtracted.
		int month = 1;
		int addYear = m_Date / 365;	// 누적 년도
		int addLeapYear = addYear / 4;	// 이전 윤년 수
		addYear = (m_Date - addLeapYear - 1) / 365;
		int addCalcDate = (m_Date - addLeapYear - 1) % 365 + 1;	// 12월 31일 지난 날짜 수
			
			
		int i = 0;
		while(addCalcDate > 0)
		{
			if(addYear % 4 == 0)
			{
				m_Days[1] = 29;
			}
			else
			{
				m_Days[1] = 28;
			}
			if(addCalcDate - m_Days[i] <= 0)
			{
				break;
			}
			else
			{
				addCalcDate = addCalcDate - m_Days[i];
				month++;
			}
			i++;
		}
		return addCalcDate;
	}
	
	public void CulcMeteorTime()
	{
		// The base delay is 2-7 (int Range excludes 8) minus 0.01 per elapsed day, floored at 1;
		// hard mode then scales it by 0.7, so its result can fall to 0.7. After 300 days the base
		// lies between -1 and 4, so the floor often applies.
		GameManager.instance.m_MeteorNeedTime = Mathf.Max(1, UnityEngine.Random.Range(2, 8) - ((m_Date - START_DATE) * 0.01f));
		if(DataManager.instance.m_isHardMode)
		{
			GameManager.instance.m_MeteorNeedTime *= 0.7f;
		}
	}
	
	public void CulcUFOTime()
	{
		// 176 is the gap between START_DATE and the day addDate turns m_isUFO on, so the shrinking
		// starts there; the floor is 3.
		GameManager.instance.m_UFONeedTime = Mathf.Max(3, UnityEngine.Random.Range(10,20) - ((m_Date - START_DATE - 176) * 0.013f));
		if(DataManager.instance.m_isHardMode)
		{
			GameManager.instance.m_UFONeedTime *= 0.7f;
		}
	}
	
	public void CulcSlimeTime()
	{
		GameManager.instance.m_SlimeNeedTime = Mathf.Max(5, UnityEngine.Random.Range(15,30) - ((m_Date - START_DATE - 300) * 0.015f));
		if(DataManager.instance.m_isHardMode)
		{
			GameManager.instance.m_SlimeNeedTime *= 0.8f;
		}
	}
	
	public void CulcAlienBattleShipTime()
	{
		// The 406 and 501 offsets match the days addDate turns on the battleship and monster
		// flags; their floors are 5 and 6.
		GameManager.instance.m_AlienBattleShipNeedTime = Mathf.Max(5, UnityEngine.Random.Range(15,30) - ((m_Date - START_DATE - 406) * 0.015f));
		if(DataManager.instance.m_isHardMode)
		{
			GameManager.instance.m_AlienBattleShipNeedTime *= 0.7f;
		}
	}
	
	public void CulcMonsterTime()
	{
		GameManager.instance.m_MonsterNeedTime = Mathf.Max(6, UnityEngine.Random.Range(20,40) - ((m_Date - START_DATE - 501) * 0.018f));
		if(DataManager.instance.m_isHardMode)
		{
			GameManager.instance.m_MonsterNeedTime *= 0.7f;
		}
	}
	
	public void CrashMeteor()
	{
		long Population;
		// 인구 감소치 = (일반은 (1억~1.5억), 하드는 (1억~2억)) * (경과 일수 보정) * 운석 추적 연구 보정
		if(DataManager.instance.m_isHardMode)
		{
			// Hard mode: 100-200 million, times 1.2% per elapsed day, reduced by 1% per meteor
			// tracking level; on the start day the loss is zero.
			Population = (long)(((int)(100 * MILLION) + UnityEngine.Random.Range(0, (int)(100 * MILLION))) * ((m_Date - START_DATE)*0.012f) * (1f - (getResearchLevel("METEORITETRACK") * 0.01f)) );
		}
		else
		{
			// Normal mode: for 100 elapsed days with a zero roll and no research, 100,000,000 *
			// 0.8 = 80,000,000 people.
			Population = (long)(((int)(100 * MILLION) + UnityEngine.Random.Range(0, (int)(50 * MILLION))) * ((m_Date - START_DATE)*0.008f) * (1f - (getResearchLevel("METEORITETRACK") * 0.01f)) );
		}
		m_Population -= Population;
		// Population is clamped at zero, but the death counters below still add the full computed
		// loss.
		if(m_Population < 0)
		{
			m_Population = 0;
		}
		m_Accidental_Death += Population;
		m_MeteorCrashCount += Population;
		// Writes the backing field directly, skipping the AchieveDeath report the totalDeath
		// property would make.
		m_TotalDeath += Population;
		DataManager.instance.m_DamageList.Add(new DataManager.Damaged(m_Date, (int)Population, "Meteorite"));
		GameManager.instance.setPopulationMinus(Population);
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.isEvent(Earth.METEOR_DAMAGE, m_MeteorCrashCount , 0);
		// Marks the day as damaged for addDate's streak counters.
		m_isDamaged = true;
		AndroidManager.Instance.playVibe();
		AudioManager.Instance.PlayOneShot("es_earth_hit");
	}
	
	public void UFOAttack()
	{
		long Population;
		// 인구 감소치 = (일반은 (0.1억~0.2억), 하드는 (0.2억~0.3억)) * (경과 일수 보정) * 외계 활동 연구 보정 / 2
		if(DataManager.instance.m_isHardMode)
		{
			// Scales from zero on the day m_isUFO turns on; normal mode after 200 elapsed days
			// gives 10-20 million * 0.24 = 2.4-4.8 million, which is then halved.
			Population = (long)(((int)(20 * MILLION) + UnityEngine.Random.Range(0, (int)(10 * MILLION))) * ((m_Date - START_DATE - 176)*0.012f) * (1f - (getResearchLevel("ALIENACT") * 0.01f)) );
		}
		else
		{
			Population = (long)(((int)(10 * MILLION) + UnityEngine.Random.Range(0, (int)(10 * MILLION))) * ((m_Date - START_DATE - 176)*0.01f) * (1f - (getResearchLevel("ALIENACT") * 0.01f)) );
		}
		Population = Population/2;
		m_Population -= Population;
		if(m_Population < 0)
		{
			m_Population = 0;
		}
		m_Accidental_Death += Population;
		m_UFOAttackCount += Population;
		m_TotalDeath += Population;
		DataManager.instance.m_DamageList.Add(new DataManager.Damaged(m_Date, (int)Population, "UFO"));
		GameManager.instance.setPopulationMinus(Population);
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.isEvent(Earth.UFO_DAMAGE, m_UFOAttackCount, 0);
		m_isDamaged = true;
		AndroidManager.Instance.playVibe();
		AudioManager.Instance.PlayOneShot("es_earth_hit");
	}
	
	public void CrashSlime(float hp)
	{
		long Population;
		// 인구 감소치 = (일반은 (0.1억~0.2억), 하드는 (0.05억~0.1억)) * (경과 일수 보정) * 우주기술 연구 보정 * 체력
		if(DataManager.instance.m_isHardMode)
		{
			Population = (long)(((int)(5 * MILLION) + UnityEngine.Random.Range(0, (int)(5 * MILLION))) * ((m_Date - START_DATE - 300)*0.01f) * (1f - (getResearchLevel("ALIENTECH") * 0.01f)) * hp );
		}
		else
		{
			// The result is also multiplied by hp, the caller's value, and this method raises no
			// separate slime damage event.
			Population = (long)(((int)(10 * MILLION) + UnityEngine.Random.Range(0, (int)(10 * MILLION))) * ((m_Date - START_DATE - 300)*0.012f) * (1f - (getResearchLevel("ALIENTECH") * 0.01f)) * hp );
		}
		m_Population -= Population;
		if(m_Population < 0)
		{
			m_Population = 0;
		}
		m_Accidental_Death += Population;
		m_SlimeAttackCount += Population;
		m_TotalDeath += Population;
		DataManager.instance.m_DamageList.Add(new DataManager.Damaged(m_Date, (int)Population, "SpaceCell"));
		GameManager.instance.setPopulationMinus(Population);
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		m_isDamaged = true;
		AndroidManager.Instance.playVibe();
		AudioManager.Instance.PlayOneShot("es_spacecell_hit");
	}
	
	public void AlienBattleShipAttack()
	{
		long Population;
		// 인구 감소치 = (일반은 (0.5억~1억), 하드는 (1억~2억)) * (경과 일수 보정) * 우주기술 연구 보정 / 2
		if(DataManager.instance.m_isHardMode)
		{
			Population = (long)(((int)(100 * MILLION) + UnityEngine.Random.Range(0, (int)(100 * MILLION))) * ((m_Date - START_DATE - 406)*0.012f) * (1f - (getResearchLevel("ALIENTECH") * 0.01f)) );
		}
		else
		{
			Population = (long)(((int)(50 * MILLION) + UnityEngine.Random.Range(0, (int)(50 * MILLION))) * ((m_Date - START_DATE - 406)*0.01f) * (1f - (getResearchLevel("ALIENTECH") * 0.01f)) );
		}
		// Halved like the UFO and monster losses; the ALIENTECH research level reduces it by 1%
		// per level.
		Population = Population/2;
		m_Population -= Population;
		if(m_Population < 0)
		{
			m_Population = 0;
		}
		m_Accidental_Death += Population;
		m_BattleShipAttackCount += Population;
		m_TotalDeath += Population;
		DataManager.instance.m_DamageList.Add(new DataManager.Damaged(m_Date, (int)Population, "BattleShip"));
		GameManager.instance.setPopulationMinus(Population);
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.isEvent(Earth.BATTLESHIP_DAMAGE, m_BattleShipAttackCount, 0);
		m_isDamaged = true;
		AndroidManager.Instance.playVibe();
		AudioManager.Instance.PlayOneShot("es_earth_hit");
	}
	
	public void MonsterAttack()
	{
		long Population;
		// 인구 감소치 = (일반은 (0.4억~0.8억), 하드는 (0.8억~1.6억)) * (경과 일수 보정) * 괴수 대응 보정 / 2
		if(DataManager.instance.m_isHardMode)
		{
			Population = (long)(((int)(80 * MILLION) + UnityEngine.Random.Range(0, (int)(80 * MILLION))) * ((m_Date - START_DATE - 501)*0.012f) * (1f - (getResearchLevel("MONSTERACT") * 0.01f)) );
		}
		else
		{
			Population = (long)(((int)(40 * MILLION) + UnityEngine.Random.Range(0, (int)(40 * MILLION))) * ((m_Date - START_DATE - 501)*0.01f) * (1f - (getResearchLevel("MONSTERACT") * 0.01f)) );
		}
		Population = Population/2;
		m_Population -= Population;
		if(m_Population < 0)
		{
			m_Population = 0;
		}
		m_Accidental_Death += Population;
		m_MonsterAttackCount += Population;
		m_TotalDeath += Population;
		DataManager.instance.m_DamageList.Add(new DataManager.Damaged(m_Date, (int)Population, "Monster"));
		GameManager.instance.setPopulationMinus(Population);
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.isEvent(Earth.MONSTER_DAMAGE, m_MonsterAttackCount, 0);
		m_isDamaged = true;
		AndroidManager.Instance.playVibe();
		AudioManager.Instance.PlayOneShot("es_earth_hit");
	}
	
	public bool LaunchMissile()
	{
		float Cost = 1f;
		// Spends only if the balance covers the cost of 1 and returns false otherwise; the fighter
		// costs 2 and the robot 4.
		if(m_Money >= Cost)
		{
			UseMoney(Cost);
			m_Missile_Cost += Cost;
			m_LaunchMissileCount++;
			ServerManager.instance.AchieveLaunchMissile(m_LaunchMissileCount);
			GameManager.instance.m_Money.text = string.Format("{0:0.00}B$", m_Money);
			return true;
		}
		return false;
	}

	public bool LaunchSpaceFighter()
	{
		float Cost = 2f;
		if(m_Money >= Cost)
		{
			UseMoney(Cost);
			m_Fighter_Cost += Cost;
			m_LaunchSpaceFighterCount++;
			ServerManager.instance.AchieveLaunchSpaceFighter(m_LaunchSpaceFighterCount);
			GameManager.instance.m_Money.text = string.Format("{0:0.00}B$", m_Money);
			GameManager.instance.isEvent(Earth.MONEY_DOWN, m_Money, 0);
			return true;
		}
		return false;
	}
	
	public bool LaunchRobot()
	{
		float Cost = 4f;
		if(m_Money >= Cost)
		{
			UseMoney(Cost);
			m_Robot_Cost += Cost;
			m_LaunchRobotCount++;
			ServerManager.instance.AchieveLaunchRobot(m_LaunchRobotCount);
			GameManager.instance.m_Money.text = string.Format("{0:0.00}B$", m_Money);
			GameManager.instance.isEvent(Earth.MONEY_DOWN, m_Money, 0);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Adds points earned elsewhere and refreshes the counter and its box.
	/// </summary>
	public void getResearchPoint(int point)
	{
		m_ResearchPoint += point;
		GameManager.instance.m_ResearchPoint.text = m_ResearchPoint.ToString();
		GameManager.instance.m_ResearchPointBox.SetActive(m_ResearchPoint>0);
	}
	
	/// <summary>
	/// 0.1 per elapsed day, so 50 days gives 5.
	/// </summary>
	public float getDayIncrease()
	{
		// 일수 1일 계수 = 0.1
		return (m_Date - START_DATE) * 0.1f;
	}
	
	// 가뭄
	public void WaterLack()
	{
		// 인구 감소치 = (인구 전체 수 * 0.0001) * (기온 - 17)
		long Population = (long)( (m_Population * 0.0001f) * Mathf.Min(m_Temperature-17-(getUpgradeLevel("COVER_WATER")*0.5f), 0f) );
		m_Population -= Population;
		m_Warming_Death += Population;
		m_TotalDeath += Population;
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
	}
	
	// 해수면 상승
	public void SeaLevelRise()
	{
		// 인구 감소치 = (1만~10만) * 대재난대책 보정
		long Population = (long)(UnityEngine.Random.Range(10000f,100000f) * (1-(getUpgradeLevel("COVER_DISASTER")*0.05f)));
		m_Population -= Population;
		m_Warming_Death += Population;
		m_TotalDeath += Population;
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
	}
	
	public void Drought()
	{
		// 인구 감소치 = max(20만, 인구 * 0.0001 * (기온/16)) * 가뭄대책 보정
		long Population  = (long)((Mathf.Max(200000, (m_Population * 0.0001f) * (Mathf.Max(DEFAULT_TEMPERATURE, m_Temperature)/DEFAULT_TEMPERATURE))) * Mathf.Max(0.1f, (1-(getUpgradeLevel("COVER_WATER")*0.05f))));
		m_Population -= Population;
		m_Warming_Death += Population;
		m_TotalDeath += Population;
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.setPopulationMinus(Population);
		Debug.Log("Drought Damage " + Population);
	}
	
	public void Typhoon()
	{
		// 인구 감소치 = max(50만, 인구 * 0.0005 * (기온/16)) * 대재난대책 보정
		long Population  = (long)((Mathf.Max(500000, (m_Population * 0.0005f) * (Mathf.Max(DEFAULT_TEMPERATURE, m_Temperature)/DEFAULT_TEMPERATURE))) * Mathf.Max(0.1f, (1-(getUpgradeLevel("COVER_DISASTER")*0.05f))));
		m_Population -= Population;
		m_Warming_Death += Population;
		m_TotalDeath += Population;
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.setPopulationMinus(Population);
		Debug.Log("Typhoon Damage " + Population);
	}
	
	public void FoodLack()
	{
		// 인구 감소치 = max(10만, 인구 * 0.0001 * (기온/16)) * 식량대책 보정
		long Population  = (long)((Mathf.Max(100000, (m_Population * 0.0001f) * (Mathf.Max(DEFAULT_TEMPERATURE, m_Temperature)/DEFAULT_TEMPERATURE))) * Mathf.Max(0.1f, (1-(getUpgradeLevel("COVER_FOOD")*0.05f))));
		m_Population -= Population;
		m_Warming_Death += Population;
		m_TotalDeath += Population;
		GameManager.instance.m_Population.text = setComma(m_Population.ToString());
		GameManager.instance.isEvent(Earth.POPULATION_DOWN, m_Population/1000L, 0);
		GameManager.instance.setPopulationMinus(Population);
		Debug.Log("FoodLack Damage " + Population);
	}
	
	public void UseResearchPoint(int use)
	{
		m_ResearchPoint -= use;
		m_UsedResearchPoint += use;
		GameManager.instance.m_ResearchPoint.text = m_ResearchPoint.ToString();
		GameManager.instance.m_ResearchPointBox.SetActive(m_ResearchPoint>0);
		// Saves the earth status right away, so spending points persists without waiting for the
		// monthly autosave.
		SaveEarthStatus();
	}

	public void UseMoney(float use)
	{
		// Performs no balance check itself; the Launch methods check before calling it, while the
		// AA upkeep in IncreaseMoney does not. The lifetime total is written to PlayerPrefs on
		// every call.
		m_Money -= use;
		m_UseMoney += use;
		ServerManager.instance.AchieveUseMoney(m_UseMoney);
		GameManager.instance.m_Money.text = string.Format("{0:0.00}B$", m_Money);
		PlayerPrefs.SetFloat("Use_Money", m_UseMoney);
		GameManager.instance.isEvent(Earth.MONEY_DOWN, m_Money, 0);
	}
	
	// 사용자 데이터 저장
	public void SaveEarthStatus()
	{
		// This array order is the one setState reads back by index.
		DataManager.instance.SaveEarthStatus(new object[]{m_Date, m_Temperature, m_Money, m_Population, m_ResearchPoint, m_UsedResearchPoint});
		// Long values are stored as strings because PlayerPrefs only has int, float and string
		// setters.
		PlayerPrefs.SetString("Add_Population", m_AddPopulation.ToString());
		PlayerPrefs.SetString("Maximum_Population", m_MaximumPopulation.ToString());
		PlayerPrefs.SetFloat("Maximum_Money", m_MaximumMoney);
		PlayerPrefs.SetFloat("Use_Money", m_UseMoney);
		PlayerPrefs.SetInt("Last_Date", m_Date);
		PlayerPrefs.SetInt("Destroy_Moon", m_DestroyMoonCount);
		PlayerPrefs.SetInt("Launch_Missile_Count", m_LaunchMissileCount);
		PlayerPrefs.SetInt("Launch_SpaceFighter_Count", m_LaunchSpaceFighterCount);
		PlayerPrefs.SetInt("Launch_Robot_Count", m_LaunchRobotCount);
		PlayerPrefs.SetString("Total_Death", m_TotalDeath.ToString());
	}
	
	// 인구 데이터 저장
	public void SaveEarthGraphData()
	{
		DataManager.instance.SaveEarthGraphData(new object[]{m_Date, m_Money, m_Population, m_Delivery, m_Natural_Death, m_Accidental_Death,
												m_Warming_Death, m_Revenue, m_Missile_Cost, m_AA_Cost, m_Fighter_Cost, m_Robot_Cost});
		// Zeroing after the handoff means each snapshot holds only what accumulated since the last
		// call to this method or StackGraphData.
		m_Delivery = 0;
		m_Natural_Death = 0;
		m_Accidental_Death = 0;
		m_Warming_Death = 0;
		m_Revenue = 0;
		m_Missile_Cost = 0;
		m_AA_Cost = 0;
		m_Fighter_Cost = 0;
		m_Robot_Cost = 0;
	}
	
	// 인구 데이터 저장
	public void StackGraphData()
	{
		// Same payload as SaveEarthGraphData, sent once per day from addDate.
		DataManager.instance.StackGraphData(new object[]{m_Date, m_Money, m_Population, m_Delivery, m_Natural_Death, m_Accidental_Death,
												m_Warming_Death, m_Revenue, m_Missile_Cost, m_AA_Cost, m_Fighter_Cost, m_Robot_Cost});
		m_Delivery = 0;
		m_Natural_Death = 0;
		m_Accidental_Death = 0;
		m_Warming_Death = 0;
		m_Revenue = 0;
		m_Missile_Cost = 0;
		m_AA_Cost = 0;
		m_Fighter_Cost = 0;
		m_Robot_Cost = 0;
	}
	
	// 이벤트 데이터 저장
	public void SaveEventData()
	{
		DataManager.instance.SaveEventData(new object[]{m_MeteorCrashCount, m_UFOAttackCount, m_BattleShipAttackCount, m_MonsterAttackCount, m_MeteorDestroyCount,
			m_UFODestroyCount, m_BattleShipDestroyCount, m_MonsterDestroyCount, m_DamageChainDate, m_NonDamageChainDate, m_PopulationPercent, m_MoneyPercent});
		// The slime counters go to PlayerPrefs instead of the DataManager array, matching where
		// Start reads them.
		PlayerPrefs.SetFloat("Slime_Damage", m_SlimeAttackCount);
		PlayerPrefs.SetFloat("Slime_Destroy", m_SlimeDestroyCount);
	}
	
	// 숫자에 ',' 붙여주기
    public string setComma(string number)
    {
        string str = string.Empty;
        // Walks the digits from the right and puts a comma before every digit whose position from
        // the right is 4, 7, 10 and so on, so "5000000000" becomes "5,000,000,000".
        for(int i = 1; i<=number.Length ; i++)
        {
            if(i > 1 && i%3 == 1)
            {
                str = number[number.Length-i] + "," + str;
            }
            else
            {
                str = number[number.Length-i] + str;
            }
        }
        return str;
    }
    
    public int PassDate()
    {
	    // Elapsed days since the start; 0 on the first day.
	    return m_Date - getStartDate();
	}
}
