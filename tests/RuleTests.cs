// The rules, branches and error paths the jobs rest on.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Builds an event row of 13 text fields: id 99, name and text "test", then type, two values,
	/// count, cool time, effect, effect value, stay, a fixed 1 and the last play date; fields left
	/// out are 0.
	/// </summary>
	static DataManager.Event Event(int type, float value, int value2 = 0, int count = 0, int cooltime = 0, int effect = 0, float effectValue = 0, int stay = 0, int playdate = 0)
	{
		return new DataManager.Event(new[] { "99", "test", "test", type.ToString(), value.ToString(), value2.ToString(), count.ToString(),
			cooltime.ToString(), effect.ToString(), effectValue.ToString(), stay.ToString(), "1", playdate.ToString() });
	}

	[Fact]
	public void Event_conditions_compare_each_kind_and_honour_count_cooltime_and_hard_mode()
	{
		Game.Boot();
		Game.NewGame();
		int today = Game.Earth.m_Date;
		// Type 1 holds at or above its value: 100 passes, 99 fails.
		Assert.True(Event(1, 100).isEventPlay(100));
		Assert.False(Event(1, 100).isEventPlay(99));
		// Type 2 holds at or below it: 100 passes, 101 fails.
		Assert.True(Event(2, 100).isEventPlay(100));
		Assert.False(Event(2, 100).isEventPlay(101));
		// Type 21 passes at 1 and fails at 2.
		Assert.True(Event(21, 1).isEventPlay(1));
		Assert.False(Event(21, 1).isEventPlay(2));
		// Type 201 takes two values: (3, 2) passes, (3, 1) and (4, 5) fail.
		Assert.True(Event(201, 3, 2).isEventPlay(3, 2));
		Assert.False(Event(201, 3, 2).isEventPlay(3, 1));
		Assert.False(Event(201, 3, 2).isEventPlay(4, 5));
		// Type 8 compares month × 100 + day: 737806 + 45 is 2020.02.15, which gives 215.
		Assert.True(Event(8, 215).isEventPlay(737806 + 45));
		// A count of 1 with a past play date blocks any replay.
		Assert.False(Event(1, 100, count: 1, playdate: today - 500).isEventPlay(100));
		// A 30-day cool time blocks the event 10 days after its last play and allows it after 31.
		Assert.False(Event(1, 100, cooltime: 30, playdate: today - 10).isEventPlay(100));
		Assert.True(Event(1, 100, cooltime: 30, playdate: today - 31).isEventPlay(100));
		// Type 1001 plays only in hard mode.
		Assert.False(Event(1001, 100).isEventPlay(100));
		DataManager.instance.m_isHardMode = true;
		Assert.True(Event(1001, 100).isEventPlay(100));
	}

	[Fact]
	public void Dates_convert_from_day_numbers_with_leap_years()
	{
		Game.Boot();
		DataManager data = DataManager.instance;
		// Day 737806 is 2020.01.01; 59 days on is February 29 of the leap year, and 60 is March 1.
		Assert.Equal("2020.01.01", data.getDate(737806));
		Assert.Equal("2020.02.29", data.getDate(737806 + 59));
		Assert.Equal("2020.03.01", data.getDate(737806 + 60));
		// An event's getDate gives month × 100 + day, 215 for February 15.
		Assert.Equal(215f, Event(8, 0).getDate(737806 + 45));
		// MainManager must give the same string as DataManager.
		Assert.Equal("2020.02.29", MainManager.instance.getDate(737806 + 59));
	}

	[Fact]
	public void Research_levels_lower_the_people_each_attack_costs()
	{
		Game.Boot();
		Game.NewGame();
		Earth earth = Game.Earth;
		// Pausing stops ticks, so only the attack changes the population.
		GameManager.instance.Pause(true);
		earth.m_Date = 737806 + 600;
		// least and most are the expected loss bounds at level 0 on day 600; for the meteor track
		// they are 480 and 720 million.
		var attacks = new[] {
			new { kind = "METEORITETRACK", attack = (System.Action)earth.CrashMeteor, least = 100e6 * 600 * 0.008, most = 150e6 * 600 * 0.008 },
			new { kind = "ALIENACT", attack = (System.Action)earth.UFOAttack, least = 10e6 * 424 * 0.01 / 2, most = 20e6 * 424 * 0.01 / 2 },
			new { kind = "ALIENTECH", attack = (System.Action)earth.AlienBattleShipAttack, least = 50e6 * 194 * 0.01 / 2, most = 100e6 * 194 * 0.01 / 2 },
			new { kind = "MONSTERACT", attack = (System.Action)earth.MonsterAttack, least = 40e6 * 99 * 0.01 / 2, most = 80e6 * 99 * 0.01 / 2 } };
		foreach (var a in attacks)
		{
			DataManager.Research research = DataManager.instance.m_ResearchList.First(r => r.Research_Name == a.kind);
			foreach (int level in new[] { 0, 40 })
			{
				research.Level = level;
				// Population is reset to 8 billion before each attack so every loss is measured
				// from the same base.
				earth.m_Population = 8000000000;
				long before = earth.m_Population;
				a.attack();
				// factor takes 1% per level off the loss: level 40 keeps 60%, so the meteor bounds
				// become 288 to 432 million, with 0.1% slack on each side.
				double lost = before - earth.m_Population, factor = 1 - level * 0.01;
				Assert.InRange(lost, a.least * factor * 0.999, a.most * factor * 1.001);
			}
		}
	}

	[Fact]
	public void Disasters_cost_people_less_with_their_cover_and_raise_their_news()
	{
		Game.Boot();
		Game.NewGame();
		Earth earth = Game.Earth;
		earth.m_Temperature = 16;
		earth.m_Population = 5000000000;
		// At 16 degrees and 5 billion people a drought costs 500,000.
		earth.Drought();
		Assert.Equal(5000000000 - 500000, earth.m_Population);
		// COVER_WATER at level 10 halves the loss to 250,000.
		DataManager.instance.m_UpgradeList.First(u => u.Upgrade_Name == "COVER_WATER").Level = 10;
		earth.m_Population = 5000000000;
		earth.Drought();
		Assert.Equal(5000000000 - 250000, earth.m_Population);
		// m_iDrought goes 100 days back and m_iFoodLack to today; within 1.1 seconds the drought
		// icon and news must appear while the food shortage stays unplayed.
		earth.m_iDrought -= 100;
		earth.m_iFoodLack = earth.m_Date;
		Game.Run("wait 1.1");
		Assert.True(Game.Active("DroughtIcon"));
		Assert.True(DataManager.instance.m_EventList.First(e => e.name == "Drought").event_playdate > 0);
		// DISASTER with 2 plays the typhoon news.
		GameManager.instance.isEvent(Earth.DISASTER, 2);
		Assert.True(DataManager.instance.m_EventList.First(e => e.name == "Typhoon").event_playdate > 0);
		Assert.Equal(0, DataManager.instance.m_EventList.First(e => e.name == "Food Shortage").event_playdate);
	}

	[Fact]
	public void A_news_effect_ends_after_its_stay()
	{
		Game.Boot();
		Game.NewGame();
		Earth earth = Game.Earth;
		// Damaged-day news 3 sets the money rate to -5%.
		GameManager.instance.isEvent(Earth.DAMAGED_DAY, 3);
		Assert.Equal(-5f, earth.m_MoneyPercent);
		// Nine days on, with the no-damage chain at 0, one more tick must end the effect and bring
		// the rate back to 0.
		earth.m_Date += 9;
		earth.m_NonDamageChainDate = 0;
		Game.Run("wait 5.1");
		Assert.Equal(0f, earth.m_MoneyPercent);
	}

	/// <summary>
	/// Calls Attacked on whichever enemy type this is; the slime's form takes a second argument,
	/// passed as true.
	/// </summary>
	static void Hit(Enemy enemy, float damage)
	{
		if (enemy is Meteor) ((Meteor)enemy).Attacked(damage);
		if (enemy is UFO) ((UFO)enemy).Attacked(damage);
		if (enemy is AlienBattleShip) ((AlienBattleShip)enemy).Attacked(damage);
		if (enemy is Monster) ((Monster)enemy).Attacked(damage);
		if (enemy is Slime) ((Slime)enemy).Attacked(damage, true);
	}

	[Fact]
	public void An_enemy_shot_down_dies_once_and_drops_one_icon_each_time_it_comes_back()
	{
		Game.Boot();
		Game.NewGame();
		Game.Earth.m_Date = 737806 + 600;
		GameManager.instance.NewMeteor();
		GameManager.instance.NewEnemy<UFO>("UFO");
		GameManager.instance.NewEnemy<AlienBattleShip>("AlienBattleShip");
		GameManager.instance.NewEnemy<Monster>("Monster");
		GameManager.instance.NewSlime();
		Enemy[] enemies = GameManager.instance.m_EnemyList.Select(e => e.GetComponent<Enemy>()).ToArray();
		// 1000 damage destroys each of the five enemies.
		foreach (Enemy enemy in enemies) Hit(enemy, 1000);
		Game.Run("wait 0.1");
		// A second hit of 1 after death must not count a destroy again.
		foreach (Enemy enemy in enemies) Hit(enemy, 1);
		Earth earth = Game.Earth;
		// Each destroy count is 1, and five icons dropped, one per enemy.
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f }, new[] { earth.m_MeteorDestroyCount, earth.m_UFODestroyCount, earth.m_BattleShipDestroyCount, earth.m_MonsterDestroyCount, earth.m_SlimeDestroyCount });
		Assert.Equal(5, Game.Count("ResearchIcon(Clone)"));
		Game.Run("wait 1");
		// A new monster a second later, destroyed at once, drops a sixth icon.
		GameManager.instance.NewEnemy<Monster>("Monster");
		Hit(GameManager.instance.m_EnemyList.Last().GetComponent<Monster>(), 1000);
		Assert.Equal(6, Game.Count("ResearchIcon(Clone)"));
	}

	[Fact]
	public void A_missile_that_crashed_into_a_living_enemy_stays_where_it_hit()
	{
		Game.Boot();
		Game.NewGame();
		GameManager.instance.NewMeteor();
		Meteor meteor = GameManager.instance.m_EnemyList.Last().GetComponent<Meteor>();
		// HP 100 keeps the meteor alive after the missile hits.
		meteor.setHP(100);
		Game.Run("tap Meteor");
		// Waits up to 10 seconds, in 0.1-second steps, until the missile's hit lowers the HP.
		for (int i = 0; i < 100 && meteor.getHP() == 100; i++) Game.Run("wait 0.1");
		Transform missile = EngineLoop.Live<Missile>().Single().transform;
		Vector3 crash = missile.position;
		Game.Run("wait 1");
		// A second later the missile is still exactly at the crash point.
		Assert.Equal(crash, missile.position);
	}

	[Fact]
	public void A_missile_needs_money()
	{
		Game.Boot();
		Game.NewGame();
		// 0.5 money is too little for a missile: the launch is refused and neither money nor the
		// launch count changes.
		Game.Earth.m_Money = 0.5f;
		Assert.False(Game.Earth.LaunchMissile());
		Assert.Equal(0.5f, Game.Earth.m_Money);
		Assert.Equal(0, Game.Earth.m_LaunchMissileCount);
	}

	[Fact]
	public void Saved_levels_status_and_damage_come_back_from_the_preferences()
	{
		Game.Boot();
		Game.NewGame();
		DataManager data = DataManager.instance;
		// Each Save call writes one part to the preferences, and DataLoadOld reads them all back
		// into the lists.
		data.m_ResearchList[2].Level = 4;
		data.SaveResearchInfo(2);
		data.m_UpgradeList[5].Level = 7;
		data.SaveUpgradeInfo(5);
		data.m_DamageList.Add(new DataManager.Damaged(737900, 1234567, "UFO"));
		data.SaveDamageList();
		data.SaveEarthStatus(737950, 17.5f, 42.25f, 4000000000L, 12, 3);
		data.DataLoadOld();
		Assert.Equal(4, data.m_ResearchList[2].Level);
		Assert.Equal(7, data.m_UpgradeList[5].Level);
		// The status comes back as strings in save order: date, temperature, money, population,
		// research points, used points.
		Assert.Equal(new[] { "737950", "17.5", "42.25", "4000000000", "12", "3" }, data.m_EarthStatus.Take(6));
		DataManager.Damaged damage = data.m_DamageList.Single();
		Assert.Equal(new object[] { 737900, 1234567, "UFO" }, new object[] { damage.Date, damage.Damage, damage.Type });
	}

	[Fact]
	public void The_save_database_keeps_one_row_per_damage_and_quotes_names()
	{
		Game.Boot();
		DBManager db = DataManager.instance.GetComponent<DBManager>();
		// Open creates the save database, which isExistDB then reports.
		db.Open();
		Assert.True(db.isExistDB());
		// The same damage row twice keeps one row; another date makes two; names are passed
		// already quoted, as 'UFO'.
		db.UpdateTable_Damage(new[] { "737900", "500", "'UFO'" });
		db.UpdateTable_Damage(new[] { "737900", "500", "'UFO'" });
		db.UpdateTable_Damage(new[] { "737901", "600", "'Monster'" });
		Assert.Equal(2, db.getDamageList().Count);
		DataManager.Research research = DataManager.instance.m_ResearchList[0];
		research.Level = 6;
		db.UpdateTable_ResearchInfo(research);
		// Field 9 of a research row is its level.
		Assert.Equal("6", ((string[])db.getResearchInfo()[0])[9]);
		string save = Path.Combine(Player.AppFolder(), Saves.DatabaseName());
		using (var connection = new SqliteConnection("Data Source=" + save + ";Pooling=False"))
		{
			connection.Open();
			// A ninth research row named O'Neil is added through a parameter, so the apostrophe
			// reaches the table unescaped.
			var insert = new SqliteCommand("INSERT INTO ACT_RESEARCH_INFO_TB SELECT $name, RESEARCH_NAME, DESC, BASE_COST, ADD_RESEARCH_COST, UI_POSITION_X, UI_POSITION_Y, PRE_RESEARCH_NAME, PRE_RESEARCH_LEVEL, 0 FROM ACT_RESEARCH_INFO_TB LIMIT 1", connection);
			insert.Parameters.AddWithValue("$name", "O'Neil");
			insert.ExecuteNonQuery();
		}
		research.Name = "O'Neil";
		research.Level = 2;
		// Updating by that name must quote it, so the row, index 8 after the eight loaded ones,
		// gets level 2.
		db.UpdateTable_ResearchInfo(research);
		Assert.Equal("2", ((string[])db.getResearchInfo()[8])[9]);
		// Ten days, 737810 down to 737801, are written newest first; getGraphData(3) must return
		// the latest three in ascending order.
		for (int day = 737810; day > 737800; day--)
			db.UpdateTable_EarthGraphData(new[] { day.ToString(), "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11" });
		ArrayList graph = db.getGraphData(3);
		Assert.Equal(new[] { "737808", "737809", "737810" }, graph.Cast<string[]>().Select(r => r[0]));
		// After isExistDamageTable, inserting still works: a third damage row.
		db.isExistDamageTable();
		db.UpdateTable_Damage(new[] { "737902", "700", "'UFO'" });
		Assert.Equal(3, db.getDamageList().Count);
		dbAccess access = DataManager.instance.GetComponent<dbAccess>();
		access.OpenDB(Saves.DatabaseName());
		// InsertInto with one of three values gives 0 rows; with all three it gives 1, making four
		// damage rows.
		Assert.Equal(0, access.InsertInto("ACT_DAMAGE_TB", new[] { "737903" }));
		Assert.Equal(1, access.InsertInto("ACT_DAMAGE_TB", new[] { "737903", "800", "'UFO'" }));
		access.CloseDB();
		Assert.Equal(4, db.getDamageList().Count);
		// DeleteDB removes the file.
		db.DeleteDB();
		Assert.False(db.isExistDB());
	}

	[Fact]
	public void A_save_file_that_is_empty_or_starts_with_a_zero_byte_is_replaced_by_the_original()
	{
		Game.Boot();
		DBManager db = DataManager.instance.GetComponent<DBManager>();
		string save = Path.Combine(Player.AppFolder(), Saves.DatabaseName());
		// Sixteen zero bytes, then an empty file: each counts as no database, and Open puts back a
		// copy whose status starts at day 737806.
		foreach (byte[] bytes in new[] { new byte[16], new byte[0] })
		{
			File.WriteAllBytes(save, bytes);
			Assert.False(db.isExistDB());
			db.Open();
			Assert.True(db.isExistDB());
			Assert.Equal("737806", db.getEarthState()[0]);
		}
	}

	[Fact]
	public void An_unpaid_purchase_unlocks_nothing()
	{
		Game.Boot();
		// With Boot's empty paid set, buying adds nothing to the buy list, unlocks nothing and
		// leaves the purchase preference empty.
		AndroidManager.Instance.BuyItem(Defines.IAB_AUTO_RESEARCH);
		Assert.Empty(DataManager.instance.m_BuyList);
		Assert.False(DataManager.instance.m_isAutoResearch);
		Assert.False(AndroidManager.Instance.checkPurchase(Defines.IAB_AUTO_RESEARCH));
		Assert.Equal(string.Empty, PlayerPrefs.GetString(Defines.IAB_PREF));
	}

	[Fact]
	public void Death_achievements_follow_their_thresholds()
	{
		Game.Boot();
		// The four entries are removed first so the check sees only these calls.
		foreach (string id in new[] { "ACHIEVEMENT_ID_DEATH_1", "ACHIEVEMENT_ID_DEATH_3", "ACHIEVEMENT_ID_DEATH_4", "ACHIEVEMENT_ID_DEATH_5" })
			PlayGamesPlatform.Instance.achievements.Remove(id);
		// The totals lie just under 5 billion, at 5 billion, just under 5.3 billion and at 6
		// billion; they must record DEATH_1, DEATH_3 and DEATH_5 and leave DEATH_4 unrecorded.
		ServerManager.instance.AchieveDeath(4999999999);
		ServerManager.instance.AchieveDeath(5000000000);
		ServerManager.instance.AchieveDeath(5299999999);
		ServerManager.instance.AchieveDeath(6000000000);
		Assert.Equal(new[] { true, true, true }, new[] { "ACHIEVEMENT_ID_DEATH_1", "ACHIEVEMENT_ID_DEATH_3", "ACHIEVEMENT_ID_DEATH_5" }
			.Select(id => PlayGamesPlatform.Instance.achievements.ContainsKey(id)));
		Assert.False(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_DEATH_4"));
	}

	[Fact]
	public void Damage_labels_and_upgrade_marks_return_to_their_pools()
	{
		Game.Boot();
		Game.NewGame();
		// Ten days on, a meteor crash shows one pooled population-loss label.
		Game.Earth.m_Date += 10;
		Game.Earth.CrashMeteor();
		Game.Run("wait 0.1");
		Assert.Equal(1, Game.Count("Population_Minus(Clone)"));
		Game.Earth.m_Money = 1000;
		// Selecting and buying the first upgrade shows one selection mark.
		Game.Run("click UpgradeButton", "click UpgradeSlot(Clone)", "click UpgradeSlot(Clone)");
		Assert.Equal(1, Game.Count("IconSelect(Clone)"));
		// After 1.5 seconds both have gone back, filling their pools to 20 and 30 objects.
		Game.Run("wait 1.5");
		Assert.Equal(0, Game.Count("Population_Minus(Clone)"));
		Assert.Equal(0, Game.Count("IconSelect(Clone)"));
		Assert.Equal(20, ((Stack<GameObject>)OPManager.objectpools["IconSelect"]).Count);
		Assert.Equal(30, ((Stack<GameObject>)OPManager.objectpools["Population_Minus"]).Count);
	}
}
