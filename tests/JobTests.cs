// One short test a job of shared/JOBS.md, driven through the Player's scenes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void Job01_boot_loads_the_tables_and_opens_the_main_menu()
	{
		Game.Boot();
		Assert.Equal(Defines.MAIN_SCENE, Application.loadedLevel);
		DataManager data = DataManager.instance;
		// A boot loads 8 research rows, 17 upgrades and 24 events; the first earth-status field is
		// the start day 737806, which getDate turns into 2020.01.01.
		Assert.Equal(8, data.m_ResearchList.Count);
		Assert.Equal(17, data.m_UpgradeList.Count);
		Assert.Equal(24, data.m_EventList.Count);
		Assert.Equal("737806", data.m_EarthStatus[0]);
		Assert.Equal("Earth Defence", Game.Label("Title"));
	}

	[Fact]
	public void Job02_an_old_database_save_is_moved_into_the_preferences()
	{
		Game.Boot();
		// The shipped database is copied to the save's path in the app folder, under the name
		// DBManager gives for English, so the next boot finds a database save there.
		string save = Path.Combine(Player.AppFolder(), Saves.DatabaseName());
		File.Copy(Path.Combine(Application.streamingAssetsPath, "SaveEarth_En.sqlite"), save, true);
		// Pooling=False makes disposing the connection close the file, so the later boot can
		// delete it; a pooled connection could keep it open.
		using (var db = new SqliteConnection("Data Source=" + save + ";Pooling=False"))
		{
			db.Open();
			// 738000 is 194 days after the start day; the ALIEN level of 3 gives a second value to
			// check after the move.
			new SqliteCommand("UPDATE ACT_EARTH_STATUS_TB SET DATE = 738000; UPDATE ACT_RESEARCH_INFO_TB SET LEVEL = 3 WHERE RESEARCH_NAME = 'ALIEN'", db).ExecuteNonQuery();
		}
		// keepSave leaves the database file in place, so this boot reads it, copies date and
		// levels into the preferences and removes the file.
		Game.Boot(keepSave: true);
		Assert.Equal("738000", DataManager.instance.m_EarthStatus[0]);
		Assert.Equal(3, DataManager.instance.m_ResearchList.First(r => r.Research_Name == "ALIEN").Level);
		Assert.Contains("738000", PlayerPrefs.GetString("ACT_EARTH_STATUS_TB"));
		Assert.False(File.Exists(save));
	}

	[Fact]
	public void Job03_the_main_menu_shows_the_saved_date_and_alliance()
	{
		Game.Boot();
		// A fresh boot has no save, so the continue button is absent.
		Assert.False(Game.Active("LoadGame"));
		Game.NewGame("Vega");
		// Six seconds move the date from 2020.01.01 to 2020.01.02, and the pause writes the save
		// that the next boot lists.
		Game.Run("wait 6", "pause");
		Game.Boot(keepSave: true);
		Assert.Equal("2020.01.02 - Vega Alliance", Game.Label("LoadGame"));
		Assert.Equal("2020.01.01 - New Start", Game.Label("NewGame"));
		Assert.Equal("Launch Support", Game.Label("News"));
	}

	[Fact]
	public void Job04_a_new_game_without_a_name_is_the_EDF_and_starts_with_the_intro()
	{
		Game.Boot();
		// The name field is left empty, so the alliance name falls back to EDF.
		Game.Run("click NewGame", "click NewGameYes", "click InputYes");
		Assert.Equal(Defines.INTRO_SCENE, Application.loadedLevel);
		Assert.Equal("EDF", PlayerPrefs.GetString("ALLIANCE_NAME"));
		// Earth-status fields keep the save's order (0 date, 1 temperature, 2 money, 3 population,
		// 4 research points, 5 used points), so a new game starts with 50 money and 10 points.
		Assert.Equal("50", DataManager.instance.m_EarthStatus[2]);
		Assert.Equal("10", DataManager.instance.m_EarthStatus[4]);
	}

	[Fact]
	public void Job05_a_save_that_reached_2022_opens_the_hard_new_game()
	{
		Game.Boot();
		// 738600 is 794 days after 2020.01.01, past the 731 days of 2020 and 2021, so the saved
		// date lies in 2022.
		Saves.Write(738600, "Vega");
		Game.Boot(keepSave: true);
		Assert.Equal("2020.01.01 - Hard Start", Game.Label("HardNewGame"));
		Game.Run("click HardNewGame", "click NewGameYes", "type InputField Rigel", "click InputYes", "click Intro");
		Assert.True(DataManager.instance.m_isHardMode);
		// At day 100 the expected meteor HP is 1 + 100^1.15 × 0.03, about 1 + 199.5 × 0.03 ≈ 6.99,
		// compared to three decimals.
		Game.Earth.m_Date = 737806 + 100;
		Assert.Equal(1f + Mathf.Pow(100, 1.15f) * 0.03f, GameManager.instance.getMeteorHp(), 3);
		// From day 299, five seconds of hard-mode play must turn on m_isSlime.
		Game.Earth.m_Date = 737806 + 299;
		Game.Run("wait 5");
		Assert.True(Game.Earth.m_isSlime);
		Game.Run("pause");
		// The saved status must carry the hard-mode flag as 'True' in single quotes.
		Assert.Contains("'True'", PlayerPrefs.GetString("ACT_EARTH_STATUS_TB"));
	}

	[Fact]
	public void Job06_continue_loads_the_saved_game()
	{
		Game.Boot();
		Game.NewGame();
		Game.Run("wait 11", "pause");
		// Date and population are read after the pause, so both equal what the save holds and
		// Continue must bring them back exactly.
		int date = Game.Earth.m_Date;
		long people = Game.Earth.m_Population;
		Game.Boot(keepSave: true);
		Game.Run("click LoadGame");
		Assert.Equal(Defines.GAME_SCENE, Application.loadedLevel);
		Assert.Equal(date, Game.Earth.m_Date);
		Assert.Equal(people, Game.Earth.m_Population);
	}

	[Fact]
	public void Job07_the_start_boost_news_opens_its_popup()
	{
		Game.Boot();
		Game.Run("click News");
		Assert.Equal("Launch Support", Game.Label("BoostTitle"));
		Assert.Equal("Research points 10, budget +20 B$, people +100000000", Game.Label("BoostText"));
		// A click on the popup itself closes it.
		Game.Run("click StartBoostPopup");
		Assert.False(Game.Active("StartBoostPopup"));
	}

	[Fact]
	public void Job08_options_reset_the_tables_and_test_mode_opens_the_game()
	{
		Game.Boot();
		Game.NewGame();
		Game.Boot(keepSave: true);
		// The level is changed in memory after the reboot; DataReset must bring it back to 0.
		DataManager.instance.m_UpgradeList[0].Level = 5;
		Game.Run("click OptionButton");
		Assert.True(Game.Active("OptionPopup"));
		Game.Run("click DataReset");
		Assert.Equal(0, DataManager.instance.m_UpgradeList[0].Level);
		// Test mode opens the game scene at day 739632, 1826 days after the start, with 99999
		// money, compared to zero decimals.
		Game.Run("click Test");
		Assert.Equal(Defines.GAME_SCENE, Application.loadedLevel);
		Assert.Equal(739632, Game.Earth.m_Date);
		Assert.Equal(99999f, Game.Earth.m_Money, 0);
	}

	[Fact]
	public void Job09_escape_opens_and_closes_the_exit_popup_and_yes_quits()
	{
		Game.Boot();
		// Escape toggles the popup: the first press opens it, the second closes it, and a third
		// reopens it for the Yes button.
		Game.Run("key escape");
		Assert.True(Game.Active("ExitPopup(Clone)"));
		Assert.Equal("Quit the game?", Game.Label("ExitText"));
		Game.Run("key escape");
		Assert.False(Game.Active("ExitPopup(Clone)"));
		Game.Run("key escape", "click ExitYes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Job10_buying_the_speed_booster_shows_the_popup_and_the_unpaid_store_unlocks_nothing()
	{
		Game.Boot();
		// Boot emptied the store's paid set, so the purchase goes through unpaid: the popup closes
		// and the booster stays off.
		Game.Run("click Speed");
		Assert.Equal("Speed Booster", Game.Label("IABTitle"));
		Game.Run("click IABBuy");
		Assert.False(Game.Active("IABPopup"));
		Assert.False(DataManager.instance.m_isSpeedBooster);
		// The auto collector also stays locked, with its lock mark shown.
		Game.Run("click Auto", "click IABClose");
		Assert.False(DataManager.instance.m_isAutoResearch);
		Assert.True(Game.Active("AutoLock"));
	}

	[Fact]
	public void Job11_play_services_sign_in_boards_share_and_community()
	{
		Game.Boot();
		Game.NewGame("Vega");
		Game.Boot(keepSave: true);
		// After sign-in the button is hidden and the nickname is the platform user's name.
		Game.Run("click SignIn");
		Assert.False(Game.Active("SignIn"));
		Assert.Equal(Social.localUser.userName, DataManager.instance.m_NickName);
		int shares;
		// TryGetValue leaves shares at 0 when the share achievement has no entry yet, so the +1
		// check holds either way.
		PlayGamesPlatform.Instance.increments.TryGetValue("ACHIEVEMENT_ID_SHARE_1", out shares);
		// Share posts the alliance sentence and adds one step to the share achievement; the other
		// three buttons are only required to run without failing.
		Game.Run("click Share", "click Achievement", "click Leaderboard", "click Community");
		Assert.Equal("The Vega Alliance is defending the earth.", Phone.lastShared);
		Assert.Equal(shares + 1, PlayGamesPlatform.Instance.increments["ACHIEVEMENT_ID_SHARE_1"]);
	}

	[Fact]
	public void Job12_the_intro_names_the_alliance_and_leads_to_the_game()
	{
		Game.Boot();
		Game.Run("click NewGame", "click NewGameYes", "type InputField Vega", "click InputYes");
		Assert.Contains("The Vega Alliance takes up its defence.", Game.Label("IntroText"));
		Game.Run("click Intro");
		Assert.Equal(Defines.GAME_SCENE, Application.loadedLevel);
	}

	[Fact]
	public void Job13_days_pass_and_the_first_of_the_month_saves()
	{
		Game.Boot();
		Game.NewGame();
		// Money is read before time passes, so the later label must differ from it.
		string money = Game.Label("Money");
		// Eleven seconds bring two new days, shown as 2020.1.3 without leading zeros, and two
		// graph points.
		Game.Run("wait 11");
		Assert.Equal("2020.1.3", Game.Label("Date"));
		Assert.NotEqual(money, Game.Label("Money"));
		Assert.Equal(2, DataManager.instance.getGraphData().Count);
		// Day 30 is January 31; reaching the next day, 737806 + 31, February 1, must store
		// Last_Date.
		Game.Earth.m_Date = 737806 + 30;
		Game.Run("wait 5.5");
		Assert.Equal(737806 + 31, PlayerPrefs.GetInt("Last_Date"));
	}

	[Fact]
	public void Job14_a_food_shortage_comes_within_45_days()
	{
		Game.Boot();
		Game.NewGame();
		long people = Game.Earth.m_Population;
		// m_iFoodLack is lowered by 45 days; within 1.1 seconds the shortage icon and its news,
		// the last of the 24 events, must appear.
		Game.Earth.m_iFoodLack -= 45;
		Game.Run("wait 1.1");
		Assert.True(Game.Active("FoodLackIcon"));
		Assert.Equal("Food Shortage", DataManager.instance.m_EventList[23].name);
		Assert.True(DataManager.instance.m_EventList[23].event_playdate > 0);
	}

	[Fact]
	public void Job15_news_opens_its_popup_with_the_effect()
	{
		Game.Boot();
		Game.NewGame();
		Assert.Equal("The Alliance Is Born", Game.Label("NewsTitle"));
		// 13 points are the 10 a new game starts with plus the 3 the birth news gives, as its
		// popup effect shows.
		Assert.Equal(13, Game.Earth.m_ResearchPoint);
		Game.Run("click NewsPanel");
		Assert.Equal("Research points 3", Game.Label("NewsPopupEffect"));
		// The news popup pauses the game until it is closed.
		Assert.True(GameManager.instance.m_isPause);
		Game.Run("click NewsPopupClose");
		Assert.False(Game.Active("NewsPopup"));
		Assert.False(GameManager.instance.m_isPause);
	}

	[Fact]
	public void Job16_a_meteor_reaches_the_earth_and_costs_people()
	{
		Game.Boot();
		Game.NewGame();
		// Up to twelve 10-second waits, stopping at the first damage record, give a meteor at most
		// 120 seconds to reach the earth.
		for (int i = 0; i < 12 && DataManager.instance.m_DamageList.Count == 0; i++) Game.Run("wait 10");
		Assert.Contains(DataManager.instance.m_DamageList, d => d.Type == "Meteorite" && d.Damage > 0);
		Assert.True(Game.Earth.m_MeteorCrashCount > 0);
	}

	[Fact]
	public void Job17_a_tapped_meteor_is_hit_by_a_missile_and_drops_a_research_icon()
	{
		Game.Boot();
		Game.NewGame();
		// Twenty seconds let a meteor appear to tap.
		Game.Run("wait 20");
		float money = Game.Earth.m_Money;
		// One tap fires one missile and charges money for it.
		Game.Run("tap Meteor");
		Assert.Equal(1, Game.Count("Missile(Clone)"));
		Assert.True(Game.Earth.m_Money < money);
		// Three missiles in all, then eight seconds, destroy the meteor, which leaves one research
		// icon.
		Game.Run("tap Meteor", "tap Meteor", "wait 8");
		Assert.Equal(1, Game.Earth.m_MeteorDestroyCount);
		Assert.Equal(1, Game.Count("ResearchIcon(Clone)"));
	}

	[Fact]
	public void Job18_a_tapped_research_icon_gives_its_points()
	{
		Game.Boot();
		Game.NewGame();
		Game.Run("wait 20", "tap Meteor", "tap Meteor", "tap Meteor", "wait 8");
		int points = Game.Earth.m_ResearchPoint;
		// Tapping the icon adds its one point and removes it from the screen.
		Game.Run("tap ResearchIcon");
		Assert.Equal(points + 1, Game.Earth.m_ResearchPoint);
		Assert.Equal(0, Game.Count("ResearchIcon(Clone)"));
	}

	[Fact]
	public void Job19_research_is_bought_with_points_and_unlocks_the_next()
	{
		Game.Boot();
		Game.NewGame();
		Game.Run("click ResearchButton");
		// At the start only the first research slot is open.
		Assert.Equal(1, Game.Count("ResearchSlot(Clone)"));
		// The first click on a slot selects it and shows its name and cost; the second click buys.
		Game.Run("click ResearchSlot(Clone)");
		Assert.Equal("Meteorite Study", Game.Label("ResearchName"));
		Assert.Equal("5", Game.Label("ResearchCost"));
		// With 13 points, paying 5 raises the level to 1, counts 5 as used and opens two more
		// slots, 3 in all.
		Game.Run("click ResearchSlot(Clone)");
		Assert.Equal(1, DataManager.instance.m_ResearchList[0].Level);
		Assert.Equal(5, Game.Earth.m_UsedResearchPoint);
		Assert.Equal(3, Game.Count("ResearchSlot(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tuto3"));
		// The research screen takes up to half a second to go after closing.
		Game.Run("click ResearchButtonClose", "wait 0.5");
		Assert.False(Game.Active("ResearchUI"));
	}

	[Fact]
	public void Job20_upgrades_are_bought_with_money_up_to_their_maximum()
	{
		Game.Boot();
		Game.NewGame();
		// Money is set high so that, over one selecting click and twelve buying clicks, the level
		// is stopped at 9 only by the upgrade's maximum.
		Game.Earth.m_Money = 100000;
		Game.Run("click UpgradeButton");
		Assert.Equal(3, Game.Count("UpgradeSlot(Clone)"));
		Game.Run("click UpgradeSlot(Clone) 2");
		Assert.Equal("Missile Power", Game.Label("UpgradeName"));
		for (int i = 0; i < 12; i++) Game.Run("click UpgradeSlot(Clone) 2");
		Assert.Equal(9, GameManager.instance.getUpgradeLevel("ATK_MISSILE"));
		// The level label at the same slot index 2 must show 9 too.
		Assert.Equal("9", Game.Label("UpgradeLevel", 2));
		// The AA slot's index is read from the live slots at this point rather than fixed like
		// index 2.
		int aa = Game.SlotIndex("ATK_AA");
		Game.Run("click UpgradeSlot(Clone) " + aa, "click UpgradeSlot(Clone) " + aa);
		// Owning ATK_AA shows the guard object MeteorGaurd.
		Assert.True(Game.Active("MeteorGaurd"));
	}

	[Fact]
	public void Job21_the_AA_guard_fires_lasers_that_damage_enemies()
	{
		Game.Boot();
		Game.NewGame();
		// Buy adds 1000 money, then takes one level of each upgrade in turn and closes the screen.
		Game.Buy("ATK_MISSILE", "ATK_AA");
		GameManager.instance.NewMeteor();
		Meteor meteor = GameManager.instance.m_EnemyList.Last().GetComponent<Meteor>();
		// The meteor is put at a fixed point where the guard is expected to hit it within 1.5
		// seconds.
		meteor.transform.position = new Vector3(0, 2.5f, 0);
		Game.Run("wait 1.5");
		Assert.True(meteor.getHP() < meteor.MaxHp);
	}

	[Fact]
	public void Job22_fighters_and_robots_launch_at_their_enemies()
	{
		Game.Boot();
		Game.NewGame();
		Game.Boot(keepSave: true);
		// Test mode starts the game at day 739632 with 99999 money, as Job08 shows.
		Game.Run("click OptionButton", "click Test");
		Game.Buy("ATK_MISSILE", "ATK_AA", "ADD_AA_RANGE", "ATK_SPACESHIP", "ATK_ROBOT");
		// Buying ATK_SPACESHIP and ATK_ROBOT shows their launch buttons; a minute of play must
		// launch at least one of each.
		Assert.True(Game.Active("FighterButton") && Game.Active("RobotButton"));
		Game.Run("wait 60");
		Assert.True(Game.Earth.m_LaunchSpaceFighterCount > 0);
		Assert.True(Game.Earth.m_LaunchRobotCount > 0);
	}

	[Fact]
	public void Job23_status_shows_graphs_history_and_damage()
	{
		Game.Boot();
		Game.NewGame();
		// Fifty seconds of play give the status screen history and damage to show.
		Game.Run("wait 50", "click StatusButton");
		Assert.Equal("Vega Alliance", Game.Label("Alliance"));
		// The second slot title, index 1, is the current budget.
		Assert.Equal("Budget now", Game.Label("SlotTitle", 1));
		Game.Run("click HistoryTab");
		Assert.Contains(EngineLoop.Live<UILabel>(), l => l.name == "HistoryTitle" && l.text == "The Alliance Is Born");
		Game.Run("click DamageTab");
		Assert.Equal("Meteorite", Game.Label("DamageType"));
		// The damage value must use comma thousands separators, as in 1,234,567, so it is at least
		// 1,000.
		Assert.Matches(@"^\d{1,3}(,\d{3})+$", Game.Label("DamageValue"));
	}

	[Fact]
	public void Job24_the_explosion_hits_every_enemy_and_uses_a_count()
	{
		Game.Boot();
		Game.NewGame();
		// A click before any explosion count is set shares the alliance sentence.
		Game.Run("click Explosion");
		Assert.Equal("The Vega Alliance is defending the earth.", Phone.lastShared);
		// The explosion count of 2 and Tuto0 = 3 are written before the pause, so the save and the
		// reboot keep them.
		PlayerPrefs.SetInt("Explosion", 2);
		PlayerPrefs.SetInt("Tuto0", 3);
		Game.Run("pause");
		Game.Boot(keepSave: true);
		// A minute after Continue, at least two enemies must be on the field.
		Game.Run("click LoadGame", "wait 60");
		Enemy[] enemies = GameManager.instance.m_EnemyList.Select(e => e.GetComponent<Enemy>()).ToArray();
		Assert.True(enemies.Length >= 2);
		// One explosion destroys every enemy listed before it and leaves one of the two.
		Game.Run("click Explosion");
		Assert.All(enemies, e => Assert.True(e.isDestroy));
		Assert.Equal("1", Game.Label("ExplosionCount"));
	}

	[Fact]
	public void Job25_the_game_speed_changes_only_when_owned()
	{
		Game.Boot();
		Game.NewGame();
		// Without the booster the button opens the purchase popup and the speed stays 1.
		Game.Run("click SpeedButton");
		Assert.True(Game.Active("IABPopup"));
		Assert.Equal(1f, GameManager.instance.m_SpeedTrigger);
		// MarkPaid lets the next purchase succeed; after it the button doubles the speed to 2.
		Store.MarkPaid(Defines.IAB_SPEED_BOOSTER);
		Game.Run("click IABBuy", "click SpeedButton");
		Assert.Equal(2f, GameManager.instance.m_SpeedTrigger);
	}

	[Fact]
	public void Job26_the_owned_auto_collector_collects_icons()
	{
		Game.Boot();
		Game.NewGame();
		Store.MarkPaid(Defines.IAB_AUTO_RESEARCH);
		Game.Run("click AutoButton", "click IABBuy");
		Assert.True(Game.Active("AutoResearch"));
		// The far icon is first in the list; the collector takes the near one first.
		foreach (var (x, value) in new[] { (2.8f, 1), (1.5f, 4) })
		{
			// Icons come from the object pool, are placed under m_Root and are added by hand to
			// m_ResearchList, which must end empty.
			GameObject icon = OPManager.getGameObject<ResearchIcon>();
			icon.transform.parent = GameManager.instance.m_Root;
			icon.transform.position = new Vector3(x, 0, 0);
			icon.GetComponent<ResearchIcon>().setValue(value);
			GameManager.instance.m_ResearchList.Add(icon.GetComponent<ResearchIcon>());
		}
		int points = Game.Earth.m_ResearchPoint;
		// Waits in 0.1-second steps, up to 10 seconds, until one icon is gone; it must be the near
		// one, worth 4.
		for (int i = 0; i < 100 && GameManager.instance.m_ResearchList.Count == 2; i++) Game.Run("wait 0.1");
		Assert.Equal(points + 4, Game.Earth.m_ResearchPoint);
		Game.Run("wait 5");
		// The far icon's 1 point follows, 5 in all.
		Assert.Equal(points + 5, Game.Earth.m_ResearchPoint);
		Assert.Empty(GameManager.instance.m_ResearchList);
	}

	[Fact]
	public void Job27_pause_saves_and_the_game_comes_back()
	{
		Game.Boot();
		Game.NewGame();
		Game.Run("wait 40");
		// As in Job32, the date is set to day 300 before NewSlime; CrashMeteor adds a damage
		// record to compare after loading.
		Game.Earth.m_Date = 737806 + 300;
		Game.Earth.CrashMeteor();
		GameManager.instance.NewSlime();
		Vector3 slimeAt = GameManager.instance.m_EnemyList.Last().transform.localPosition;
		// SaveLastEnemy records the enemies, the slime among them, for the save the pause writes.
		GameManager.instance.SaveLastEnemy();
		Game.Run("pause");
		// These values are read after the pause, so they are the saved ones.
		int date = Game.Earth.m_Date;
		long deaths = Game.Earth.totalDeath;
		int damages = DataManager.instance.m_DamageList.Count;
		int enemies = DataManager.instance.m_LastTargetList.Count;
		Game.Boot(keepSave: true);
		Game.Run("click LoadGame");
		Assert.Equal(date, Game.Earth.m_Date);
		Assert.Equal(deaths, Game.Earth.totalDeath);
		Assert.Equal(damages, DataManager.instance.m_DamageList.Count);
		Assert.Equal(enemies, GameManager.instance.m_EnemyList.Count);
		// Event 13 must keep its play date through the save.
		Assert.True(DataManager.instance.m_EventList[13].event_playdate > 0);
		Transform slime = GameManager.instance.m_EnemyList.Single(e => e.name == "Slime(Clone)").transform;
		// The slime comes back within 0.01 of its saved local position, then keeps moving toward
		// the earth.
		Assert.True(Vector3.Distance(slimeAt, slime.localPosition) < 0.01f);
		float far = Vector3.Distance(slime.position, Game.Earth.transform.position);
		Game.Run("wait 1");
		Assert.True(Vector3.Distance(slime.position, Game.Earth.transform.position) < far);
		// A save that ends while a popup is open leaves the game paused behind it.
		Game.Run("click ResearchButton");
		GameManager.instance.SaveGame();
		Game.Run("wait 0.5");
		Assert.True(GameManager.instance.m_isPause);
	}

	[Fact]
	public void Job28_game_over_reports_scores_and_returns_to_the_menu()
	{
		Game.Boot();
		Game.NewGame();
		Game.Run("pause");
		Game.Boot(keepSave: true);
		// Sign-in comes before Continue so the game-over report goes to the play services; six
		// seconds of play come first.
		Game.Run("click SignIn", "click LoadGame", "wait 6");
		// Population 0 ends the game on the next tick.
		Game.Earth.m_Population = 0;
		Game.Run("wait 1");
		Assert.True(Game.Active("ResultPage"));
		// The survival board must hold PassDate's value.
		Assert.Equal(Game.Earth.PassDate(), PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_SURVIVAL"]);
		Game.Run("click ResultMain");
		Assert.Equal(Defines.MAIN_SCENE, Application.loadedLevel);
		// Offline, the failed report still leads to the result page, without a retry.
		Game.NewGame();
		Game.Run("wait 6");
		// finally puts PlayGamesPlatform back even if the wait throws, since Offline throws on a
		// sixth report and later tests share the static Social.Active.
		Offline offline = new Offline();
		Social.Active = offline;
		try
		{
			Game.Earth.m_Population = 0;
			Game.Run("wait 1");
		}
		finally { Social.Active = PlayGamesPlatform.Instance; }
		Assert.True(Game.Active("ResultPage"));
		// One report attempt in all: the failed report is not retried.
		Assert.Equal(1, offline.reports);
	}

	[Fact]
	public void Job29_karma_after_a_lost_game_adds_money_and_points()
	{
		Game.Boot();
		// A last survival date of 500 gives 250 B$, so money 50 + 250 = 300, and 75 points, so 10
		// + 75 + 3 from the birth news = 88.
		PlayerPrefs.SetInt("Last_Servive_Date", 500);
		Game.NewGame();
		Assert.True(Game.Active("KarmaPopup"));
		Assert.Equal("The last alliance's struggle gives you 250 B$ and 75 research points.", Game.Label("KarmaText"));
		Assert.Equal(300f, Game.Earth.m_Money, 0);
		Assert.Equal(10 + 75 + 3, Game.Earth.m_ResearchPoint);
		// Closing the karma popup unpauses the game.
		Game.Run("click KarmaClose");
		Assert.False(GameManager.instance.m_isPause);
	}

	[Fact]
	public void Job30_the_first_meteors_show_the_touch_mark()
	{
		Game.Boot();
		Game.NewGame();
		// Nine seconds bring the first meteor with the touch mark Touch0, and Tuto0 becomes 1.
		Game.Run("wait 9");
		Assert.True(Game.Active("Touch0"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tuto0"));
		// Destroying that meteor, as in Job17, shows Touch1 and sets Tuto1 to 1.
		Game.Run("tap Meteor", "tap Meteor", "tap Meteor", "wait 8");
		Assert.True(Game.Active("Touch1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tuto1"));
	}

	[Fact]
	public void Job31_a_meteor_that_meets_the_moon_is_destroyed()
	{
		Game.Boot();
		Game.NewGame();
		GameManager.instance.NewMeteor();
		GameObject meteor = GameManager.instance.m_EnemyList.Last();
		// The new meteor is moved onto the moon; a tenth of a second later it must be destroyed,
		// counted and off the enemy list.
		meteor.transform.position = GameObject.Find("Moon").transform.position;
		Game.Run("wait 0.1");
		Assert.Equal(1, Game.Earth.m_DestroyMoonCount);
		Assert.True(meteor.GetComponent<Meteor>().isDestroy);
		Assert.DoesNotContain(meteor, GameManager.instance.m_EnemyList);
	}

	[Fact]
	public void Job32_an_achievement_is_recorded_once()
	{
		Game.Boot();
		Game.NewGame();
		// 99 days without damage; the next day makes 100 and records PEACE_100 at 100.0.
		Game.Earth.m_NonDamageChainDate = 99;
		PlayGamesPlatform.Instance.achievements.Remove("ACHIEVEMENT_ID_PEACE_100");
		Game.Run("wait 5.1");
		Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_PEACE_100"]);
		// With the entry removed by hand, a second AchievePeace(100) must not report it again.
		PlayGamesPlatform.Instance.achievements.Remove("ACHIEVEMENT_ID_PEACE_100");
		ServerManager.instance.AchievePeace(100);
		Assert.False(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_PEACE_100"));
		PlayGamesPlatform.Instance.achievements.Remove("ACHIEVEMENT_ID_DESTROY_METEORITE_300");
		// 299 slimes destroyed plus this one make 300, which records the slime achievement and not
		// the meteorite one.
		Game.Earth.m_SlimeDestroyCount = 299;
		Game.Earth.m_Date = 737806 + 300;
		GameManager.instance.NewSlime();
		GameManager.instance.m_EnemyList.Last().GetComponent<Slime>().Attacked(1000, true);
		Assert.True(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_DESTROY_SLIME_300"));
		Assert.False(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_DESTROY_METEORITE_300"));
	}

	[Fact]
	public void Job33_the_purchase_list_is_saved_and_restored_and_an_unowned_product_stays_locked()
	{
		Game.Boot();
		// A purchase entry with purchase state 0 is put straight into m_BuyList.
		DataManager.instance.m_BuyList["se_speedbooster"] = new Dictionary<string, object> { { "productId", "se_speedbooster" }, { "purchaseState", 0 } };
		// saveIABList writes the list, and opening saved game "1" hands the result to
		// SavedGameOpened.
		ServerManager.instance.saveIABList();
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("1", GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork,
			GooglePlayGames.BasicApi.ConflictResolutionStrategy.UseLongestPlaytime, ServerManager.instance.SavedGameOpened);
		Game.Run("pause");
		Game.Boot(keepSave: true);
		Assert.True(DataManager.instance.m_BuyList.ContainsKey("se_speedbooster"));
		DataManager.instance.m_BuyList.Clear();
		// With the list cleared, LoadState(1) must bring the entry back.
		ServerManager.instance.LoadState(1);
		Assert.True(DataManager.instance.m_BuyList.ContainsKey("se_speedbooster"));
		// Restoring the list does not turn on the booster, since Boot left that product unpaid.
		Assert.False(DataManager.instance.m_isSpeedBooster);
	}
}
