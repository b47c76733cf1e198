/*
 * Holds the game's shared constants: scene indices, small integer selectors, and string keys and
 * identifiers for saved values, sound effects, research and upgrade items, object tags, purchases,
 * achievements and leaderboards. Every member but MAX_LEVEL is a const, so callers read them as
 * Defines.NAME with no instance, as GameButton does with Defines.ES_UI_CLICK. C# copies a const
 * value into each caller when that caller is compiled, so a changed value reaches only code
 * rebuilt with it. The class derives from MonoBehaviour, but its Start and Update are empty, so
 * attaching it to an object adds no behaviour.
 */
using UnityEngine;

public class Defines : MonoBehaviour {
    /// <summary>
    /// These are scene indices passed to Application.LoadLevel, which loads a scene by its position
    /// in the build's scene list. Main_Touch picks between INTRO_SCENE and GAME_SCENE this way, so
    /// any reordering of scenes in the build settings has to be matched here.
    /// </summary>
    public const int LOGO_SCENE = 0;
    public const int MAIN_SCENE = 1;
    public const int GAME_SCENE = 2;
    public const int INTRO_SCENE = 3;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    // AdMob Android unit ID.
    public const string AD_UNIT_ID =
        "ca-app-pub-0000000000000000/0000000000";

    //DataManager
    public const int EARTH_STATUS = 0;
    /// <summary>
    /// IAB_LIST and LOSE_SLOT follow EARTH_STATUS as 0, 1 and 2 under the DataManager heading. They
    /// are plain integers with no enum behind them, so nothing stops two of them from sharing a
    /// value, and each new one needs a value of its own.
    /// </summary>
    public const int IAB_LIST = 1;
    public const int LOSE_SLOT = 2;
            
    //Pref, DB
    public const string BGM = "BGM";
    /// <summary>
    /// From here on the keys are strings, and the key text is the value on the right, not the
    /// constant's name. Two constants with the same value would therefore address the same stored
    /// entry.
    /// </summary>
    public const string VIBE = "VIBE";
    public const string ALLIANCE_NAME = "ALLIANCE_NAME";
    /// <summary>
    /// The four tutorial keys differ only in their last digit, 0 to 3. Their case also differs from
    /// their names ("Tuto0", not "TUTO0"), and only the value counts.
    /// </summary>
    public const string TUTO0 = "Tuto0";
    public const string TUTO1 = "Tuto1";
    public const string TUTO2 = "Tuto2";
    public const string TUTO3 = "Tuto3";

    /// <summary>
    /// This is static rather than const because C# does not allow const arrays. It is one shared
    /// mutable array, so a write to any element through Defines.MAX_LEVEL is seen by every reader
    /// for the rest of the run. It has exactly four entries, so valid indices are 0 to 3:
    /// MAX_LEVEL[2] is 9, and MAX_LEVEL[4] would throw IndexOutOfRangeException.
    /// </summary>
    public static int[] MAX_LEVEL = new int[4] {   //지구, 유엔, 미사일, 미사일CD
    30,99,9,30
    };

    /// <summary>
    /// These keys and the ones that follow up to the receipt group use mixed case joined by
    /// underscores, such as "Maximum_Population". Code that builds or compares a key has to
    /// reproduce that exact case.
    /// </summary>
    public const string MAXIMUM_POPULATION = "Maximum_Population";
    public const string MAXIMUM_MONEY      = "Maximum_Money";
    public const string ADD_POPULATION     = "Add_Population";
    public const string USE_MONEY          = "Use_Money";

    public const string LAST_DATE     = "Last_Date";
    public const string EXPLOSION     = "Explosion";
    public const string DESTROY_MOON = "Destroy_Moon";
    public const string TOTAL_DEATH   = "Total_Death";
    public const string LAUNCH_MISSILE_COUNT = "Launch_Missile_Count";
    public const string LAUNCH_SPACEFIGHTER_COUNT = "Launch_SpaceFighter_Count";
    public const string LAUNCH_ROBOT_COUNT  = "Launch_Robot_Count";


    //iab
    public const string IAB_PREF = "IAB_Pref";

    public const string PLAY_COUNT    = "Play_Count";
    public const string TOTAL_DATE    = "Total_Date";
    public const string SLIME_DAMAGE  = "Slime_Damage";
    public const string SLIME_DESTROY = "Slime_Destroy";
    /// <summary>
    /// The value reads "Last_Servive_Date", while the name reads SURVIVE. Any code that stores or
    /// looks up this key uses the value, so it must keep this spelling to keep finding entries
    /// saved under it.
    /// </summary>
    public const string LAST_SURVIVE_DATE = "Last_Servive_Date";

    //receipt 
    public const string ORDER_ID          = "orderId";
    /// <summary>
    /// These strings are the exact, case-sensitive field names of a Google Play in-app purchase
    /// record, orderId through purchaseToken. They must not be reshaped to match the upper-case
    /// naming style of the constants.
    /// </summary>
    public const string PACKAGE_NAME      = "packageName";
    public const string PRODUCT_ID        = "productId";
    public const string PURCHASE_TIME     = "purchaseTime";
    public const string PURCHASE_STATE    = "purchaseState";
    public const string DEVELOPER_PAYLOAD = "developerPayload";
    public const string PURCHASE_TOKEN    = "purchaseToken";

    /// <summary>
    /// These two values are lower case with an se_ prefix, unlike the upper-case research and
    /// upgrade IDs further down.
    /// </summary>
    public const string IAB_AUTO_RESEARCH = "se_autoresearch";
    public const string IAB_SPEED_BOOSTER = "se_speedbooster";

    // Sound Effect
    public const string ES_AALASER_FIRE = "es_aalaser_fire";
    /// <summary>
    /// These sound effect names are handed to AudioManager.Instance.PlayOneShot; GameButton passes
    /// ES_UI_CLICK and SpecialAttackButton passes ES_UI_SWITCH. Each value, from ES_AALASER_FIRE
    /// onward, is the constant's name in lower case, so the name alone tells the value.
    /// </summary>
    public const string ES_EARTH_HIT = "es_earth_hit";
    public const string ES_EVENT_BAD = "es_event_bad";
    public const string ES_EVENT_GOOD = "es_event_good";
    public const string ES_FIGHTER_FIRE = "es_fighter_fire";
    public const string ES_FIGHTER_SALLY = "es_fighter_sally";
    public const string ES_GOZILLA_CREATE = "es_gozilla_create";
    public const string ES_GOZILLA_FIRE = "es_gozilla_fire";
    public const string ES_METEORITE_HIT = "es_meteorite_hit";
    public const string ES_METEORITE_MOVE = "es_meteorite_move";
    public const string ES_MISSILE_FIRE = "es_missile_fire";
    public const string ES_MISSILE_HIT = "es_missile_hit";
    public const string ES_ROBOT_SALLY = "es_robot_sally";
    public const string ES_UFO_FIRE = "es_ufo_fire";
    public const string ES_UFO_MOVE = "es_ufo_move";
    public const string ES_UI_CLICK = "es_ui_click";
    public const string ES_UI_CLOSE = "es_ui_close";
    public const string ES_UI_FAIL = "es_ui_fail";
    public const string ES_UI_NEWS = "es_ui_news";
    public const string ES_UI_SWITCH = "es_ui_switch";
    public const string ES_WARSHIP_FIRE = "es_warship_fire";
    public const string ES_WARSHIP_MOVE = "es_warship_move";
    public const string ES_GAME_OVER = "es_game_over";
    public const string ES_UI_GETRESEARCHPOINT = "es_ui_getresearchpoint";
    public const string ES_UI_RESEARCH = "es_ui_research";
    public const string ES_UI_UPGRADE = "es_ui_upgrade";
    public const string ES_SPACECELL_HIT = "es_spacecell_hit";

    /// <summary>
    /// Each research ID is its name with the RESEARCH_ prefix dropped; for example,
    /// RESEARCH_METEORITETRACK holds "METEORITETRACK".
    /// </summary>
    public const string RESEARCH_METEORITE = "METEORITE";
    public const string RESEARCH_ALIEN = "ALIEN";
    public const string RESEARCH_SPACETECH = "SPACETECH";
    public const string RESEARCH_SPACEIRON = "SPACEIRON";
    public const string RESEARCH_METEORITETRACK = "METEORITETRACK";
    public const string RESEARCH_ALIENACT = "ALIENACT";
    public const string RESEARCH_ALIENTECH = "ALIENTECH";
    public const string RESEARCH_MONSTERACT = "MONSTERACT";
    
    /// <summary>
    /// Upgrade IDs likewise drop the UPGRADE_ prefix; for example, UPGRADE_POLICY_FOOD holds
    /// "POLICY_FOOD". There is one exception further down.
    /// </summary>
    public const string UPGRADE_POLICY_POPULATION = "POLICY_POPULATION";
    public const string UPGRADE_POLICY_ECONOMY = "POLICY_ECONOMY";
    public const string UPGRADE_POLICY_MEDICAL = "POLICY_MEDICAL";
    public const string UPGRADE_POLICY_FOOD = "POLICY_FOOD";
    public const string UPGRADE_POLICY_PEACE = "POLICY_PEACE";

    public const string UPGRADE_COVER_WATER = "COVER_WATER";
    public const string UPGRADE_COVER_DISASTER = "COVER_DISASTER";
    public const string UPGRADE_COVER_FOOD = "COVER_FOOD";
    public const string UPGRADE_ATK_MISSILE = "ATK_MISSILE";
    public const string UPGRADE_ATK_AA = "ATK_AA";
    /// <summary>
    /// This is the one upgrade whose value breaks the prefix rule. UPGRADE_ATK_AA_RANGE holds
    /// "ADD_AA_RANGE", so its value starts with ADD_ like the add-count upgrades below. Code
    /// reading values sees ADD_, not ATK_.
    /// </summary>
    public const string UPGRADE_ATK_AA_RANGE = "ADD_AA_RANGE";
    public const string UPGRADE_ATK_SPACESHIP = "ATK_SPACESHIP";
    public const string UPGRADE_ATK_ROBOT = "ATK_ROBOT";
    public const string UPGRADE_ADD_MISSILE = "ADD_MISSILE";
    public const string UPGRADE_ADD_AA = "ADD_AA";
    public const string UPGRADE_ADD_SPACESHIP = "ADD_SPACESHIP";
    public const string UPGRADE_ADD_ROBOT = "ADD_ROBOT";
    
    /// <summary>
    /// If these are used as Unity tags, each one must match a tag defined in the project exactly,
    /// case included, as in "AlienBattleShip". Unity raises an error when it compares against a tag
    /// that is not defined.
    /// </summary>
    public const string TAG_METEOR = "Meteor";
    public const string TAG_UFO = "UFO";
    public const string TAG_ALIENBATTLESHIP = "AlienBattleShip";
    public const string TAG_MONSTER = "Monster";
    public const string TAG_EARTH = "Earth";
    public const string TAG_MISSILE = "Missile";
    public const string TAG_METEOR_GUARD = "MeteorGuard";
    public const string TAG_RESEARCH_ICON = "ResearchIcon";
    public const string TAG_MOON = "Moon";
    public const string TAG_WARMING_ICON = "WarmingIcon";
    public const string TAG_SLIME = "Slime";

    /// <summary>
    /// All nine values end in _TB, and seven of them equal their names. ACT_RESEARCH_TB and
    /// ACT_UPGRADE_TB instead hold ACT_RESEARCH_INFO_TB and ACT_UPGRADE_INFO_TB, which contain an
    /// INFO their names leave out.
    /// </summary>
    public const string ACT_EARTH_STATUS_TB = "ACT_EARTH_STATUS_TB";
    public const string ACT_RESEARCH_TB = "ACT_RESEARCH_INFO_TB";
    public const string ACT_UPGRADE_TB = "ACT_UPGRADE_INFO_TB";
    public const string ACT_EARTH_GRAPH_TB = "ACT_EARTH_GRAPH_TB";
    public const string ACT_GAMEDATA_TB = "ACT_GAMEDATA_TB";
    public const string ACT_EVENT_INFO_TB = "ACT_EVENT_INFO_TB";
    public const string ACT_EVENT_DATA_TB = "ACT_EVENT_DATA_TB";
    public const string ACT_LAST_TARGET_TB = "ACT_LAST_TARGET_TB";
    public const string ACT_DAMAGE_TB = "ACT_DAMAGE_TB";

    /// <summary>
    /// "StartBooster" is in camel case with no underscore, unlike the saved-value keys above.
    /// </summary>
    public const string START_BOOSTER = "StartBooster";

    // Achievements.
    public const string ACH_PEACE_OF_100_DAYS = "ACHIEVEMENT_ID_PEACE_OF_100_DAYS";
    /// <summary>
    /// Achievement IDs come in tiers for each counted quantity, and each ID carries its threshold:
    /// meteorites at 300, 1000 and 2000, for example, and missiles from 500 to 5000. Every value is
    /// the constant's name with ACHIEVEMENT_ID_ in place of ACH_.
    /// </summary>
    public const string ACH_PEACE_OF_200_DAYS = "ACHIEVEMENT_ID_PEACE_OF_200_DAYS";
    public const string ACH_PEACE_OF_1_YEARS = "ACHIEVEMENT_ID_PEACE_OF_1_YEARS";
    public const string ACH_PEACE_OF_3_YEARS = "ACHIEVEMENT_ID_PEACE_OF_3_YEARS";
    public const string ACH_PEACE_OF_5_YEARS = "ACHIEVEMENT_ID_PEACE_OF_5_YEARS";
    public const string ACH_DESTROY_300_METEORITES = "ACHIEVEMENT_ID_DESTROY_300_METEORITES";
    public const string ACH_DESTROY_1000_METEORITES = "ACHIEVEMENT_ID_DESTROY_1000_METEORITES";
    public const string ACH_DESTROY_2000_METEORITES = "ACHIEVEMENT_ID_DESTROY_2000_METEORITES";
    public const string ACH_DESTROY_300_UFOS = "ACHIEVEMENT_ID_DESTROY_300_UFOS";
    public const string ACH_DESTROY_1000_UFOS = "ACHIEVEMENT_ID_DESTROY_1000_UFOS";
    public const string ACH_DESTROY_2000_UFOS = "ACHIEVEMENT_ID_DESTROY_2000_UFOS";
    public const string ACH_DESTROY_300_SLIME = "ACHIEVEMENT_ID_DESTROY_300_SLIME";
    public const string ACH_DESTROY_1000_SLIME = "ACHIEVEMENT_ID_DESTROY_1000_SLIME";
    public const string ACH_DESTROY_2000_SLIME = "ACHIEVEMENT_ID_DESTROY_2000_SLIME";
    public const string ACH_DESTROY_300_BATTLESHIP = "ACHIEVEMENT_ID_DESTROY_300_BATTLESHIP";
    public const string ACH_DESTROY_1000_BATTLESHIP = "ACHIEVEMENT_ID_DESTROY_1000_BATTLESHIP";
    public const string ACH_DESTROY_2000_BATTLESHIP = "ACHIEVEMENT_ID_DESTROY_2000_BATTLESHIP";
    public const string ACH_DESTROY_300_MONSTER = "ACHIEVEMENT_ID_DESTROY_300_MONSTER";
    public const string ACH_DESTROY_1000_MONSTER = "ACHIEVEMENT_ID_DESTROY_1000_MONSTER";
    public const string ACH_DESTROY_2000_MONSTER = "ACHIEVEMENT_ID_DESTROY_2000_MONSTER";
    public const string ACH_DEATH_5_BILLION_PEOPLE = "ACHIEVEMENT_ID_DEATH_5_BILLION_PEOPLE";
    public const string ACH_DEATH_51_BILLION_PEOPLE = "ACHIEVEMENT_ID_DEATH_51_BILLION_PEOPLE";
    public const string ACH_DEATH_52_BILLION_PEOPLE = "ACHIEVEMENT_ID_DEATH_52_BILLION_PEOPLE";
    public const string ACH_DEATH_53_BILLION_PEOPLE = "ACHIEVEMENT_ID_DEATH_53_BILLION_PEOPLE";
    public const string ACH_DEATH_55_BILLION_PEOPLE = "ACHIEVEMENT_ID_DEATH_55_BILLION_PEOPLE";
    public const string ACH_BIRTH_50_MILLION_PEOPLE = "ACHIEVEMENT_ID_BIRTH_50_MILLION_PEOPLE";
    public const string ACH_BIRTH_70_MILLION_PEOPLE = "ACHIEVEMENT_ID_BIRTH_70_MILLION_PEOPLE";
    public const string ACH_BIRTH_100_MILLION_PEOPLE = "ACHIEVEMENT_ID_BIRTH_100_MILLION_PEOPLE";
    public const string ACH_BIRTH_200_MILLION_PEOPLE = "ACHIEVEMENT_ID_BIRTH_200_MILLION_PEOPLE";
    public const string ACH_BIRTH_500_MILLION_PEOPLE = "ACHIEVEMENT_ID_BIRTH_500_MILLION_PEOPLE";
    public const string ACH_USE_MONEY_3000B = "ACHIEVEMENT_ID_USE_MONEY_3000B";
    public const string ACH_USE_MONEY_5000B = "ACHIEVEMENT_ID_USE_MONEY_5000B";
    public const string ACH_USE_MONEY_7000B = "ACHIEVEMENT_ID_USE_MONEY_7000B";
    public const string ACH_USE_MONEY_10000B = "ACHIEVEMENT_ID_USE_MONEY_10000B";
    public const string ACH_USE_MONEY_30000B = "ACHIEVEMENT_ID_USE_MONEY_30000B";
    public const string ACH_DESTROY_100_METEORITES_BY_MOON = "ACHIEVEMENT_ID_DESTROY_100_METEORITES_BY_MOON";
    public const string ACH_DESTROY_200_METEORITES_BY_MOON = "ACHIEVEMENT_ID_DESTROY_200_METEORITES_BY_MOON";
    public const string ACH_DESTROY_300_METEORITES_BY_MOON = "ACHIEVEMENT_ID_DESTROY_300_METEORITES_BY_MOON";
    public const string ACH_DESTROY_500_METEORITES_BY_MOON = "ACHIEVEMENT_ID_DESTROY_500_METEORITES_BY_MOON";
    public const string ACH_DESTROY_1000_METEORITES_BY_MOON = "ACHIEVEMENT_ID_DESTROY_1000_METEORITES_BY_MOON";
    public const string ACH_LAUNCH_THE_500_MISSILE = "ACHIEVEMENT_ID_LAUNCH_THE_500_MISSILE";
    public const string ACH_LAUNCH_THE_1000_MISSILE = "ACHIEVEMENT_ID_LAUNCH_THE_1000_MISSILE";
    public const string ACH_LAUNCH_THE_2000_MISSILE = "ACHIEVEMENT_ID_LAUNCH_THE_2000_MISSILE";
    public const string ACH_LAUNCH_THE_3000_MISSILE = "ACHIEVEMENT_ID_LAUNCH_THE_3000_MISSILE";
    public const string ACH_LAUNCH_THE_5000_MISSILE = "ACHIEVEMENT_ID_LAUNCH_THE_5000_MISSILE";
    public const string ACH_LAUNCH_THE_100_SPACE_FIGHTER = "ACHIEVEMENT_ID_LAUNCH_THE_100_SPACE_FIGHTER";
    public const string ACH_LAUNCH_THE_300_SPACE_FIGHTER = "ACHIEVEMENT_ID_LAUNCH_THE_300_SPACE_FIGHTER";
    public const string ACH_LAUNCH_THE_500_SPACE_FIGHTER = "ACHIEVEMENT_ID_LAUNCH_THE_500_SPACE_FIGHTER";
    public const string ACH_LAUNCH_THE_700_SPACE_FIGHTER = "ACHIEVEMENT_ID_LAUNCH_THE_700_SPACE_FIGHTER";
    public const string ACH_LAUNCH_THE_1000_SPACE_FIGHTER = "ACHIEVEMENT_ID_LAUNCH_THE_1000_SPACE_FIGHTER";
    public const string ACH_LAUNCH_THE_50_ROBOT = "ACHIEVEMENT_ID_LAUNCH_THE_50_ROBOT";
    public const string ACH_LAUNCH_THE_100_ROBOT = "ACHIEVEMENT_ID_LAUNCH_THE_100_ROBOT";
    public const string ACH_LAUNCH_THE_200_ROBOT = "ACHIEVEMENT_ID_LAUNCH_THE_200_ROBOT";
    public const string ACH_LAUNCH_THE_400_ROBOT = "ACHIEVEMENT_ID_LAUNCH_THE_400_ROBOT";
    public const string ACH_LAUNCH_THE_700_ROBOT = "ACHIEVEMENT_ID_LAUNCH_THE_700_ROBOT";
    public const string ACH_TOTAL_UPGRADE_COUNT_50 = "ACHIEVEMENT_ID_TOTAL_UPGRADE_COUNT_50";
    public const string ACH_TOTAL_UPGRADE_COUNT_200 = "ACHIEVEMENT_ID_TOTAL_UPGRADE_COUNT_200";
    public const string ACH_TOTAL_UPGRADE_COUNT_400 = "ACHIEVEMENT_ID_TOTAL_UPGRADE_COUNT_400";
    public const string ACH_TOTAL_UPGRADE_COUNT_600 = "ACHIEVEMENT_ID_TOTAL_UPGRADE_COUNT_600";
    public const string ACH_TOTAL_UPGRADE_COUNT_1000 = "ACHIEVEMENT_ID_TOTAL_UPGRADE_COUNT_1000";
    public const string ACH_TOTAL_RESEARCH_COUNT_40 = "ACHIEVEMENT_ID_TOTAL_RESEARCH_COUNT_40";
    public const string ACH_TOTAL_RESEARCH_COUNT_120 = "ACHIEVEMENT_ID_TOTAL_RESEARCH_COUNT_120";
    public const string ACH_TOTAL_RESEARCH_COUNT_200 = "ACHIEVEMENT_ID_TOTAL_RESEARCH_COUNT_200";
    public const string ACH_TOTAL_RESEARCH_COUNT_400 = "ACHIEVEMENT_ID_TOTAL_RESEARCH_COUNT_400";
    public const string ACH_TOTAL_RESEARCH_COUNT_800 = "ACHIEVEMENT_ID_TOTAL_RESEARCH_COUNT_800";
    public const string ACH_TOTAL_SHARE_COUNT_10 = "ACHIEVEMENT_ID_TOTAL_SHARE_COUNT_10";
    public const string ACH_TOTAL_SHARE_COUNT_30 = "ACHIEVEMENT_ID_TOTAL_SHARE_COUNT_30";
    public const string ACH_TOTAL_SHARE_COUNT_50 = "ACHIEVEMENT_ID_TOTAL_SHARE_COUNT_50";
    public const string ACH_PROCEED_DATE_COUNT_1000 = "ACHIEVEMENT_ID_PROCEED_DATE_COUNT_1000";
    public const string ACH_PROCEED_DATE_COUNT_3000 = "ACHIEVEMENT_ID_PROCEED_DATE_COUNT_3000";
    public const string ACH_PROCEED_DATE_COUNT_5000 = "ACHIEVEMENT_ID_PROCEED_DATE_COUNT_5000";
    public const string ACH_PROCEED_DATE_COUNT_7000 = "ACHIEVEMENT_ID_PROCEED_DATE_COUNT_7000";
    public const string ACH_PROCEED_DATE_COUNT_10000 = "ACHIEVEMENT_ID_PROCEED_DATE_COUNT_10000";

    /// <summary>
    /// There are four leaderboard IDs, and each is its name with LEADERBOARD_ID_ in place of LEAD_.
    /// </summary>
    public const string LEAD_ENDURED_DAYS = "LEADERBOARD_ID_ENDURED_DAYS";
    public const string LEAD_MAXIMUM_PEOPLE = "LEADERBOARD_ID_MAXIMUM_PEOPLE";
    public const string LEAD_MAXIMUM_MONEY = "LEADERBOARD_ID_MAXIMUM_MONEY";
    public const string LEAD_HARD_MODE = "LEADERBOARD_ID_HARD_MODE";

    /// <summary>
    /// These three achievement IDs stand outside the tiered groups above and carry no threshold.
    /// </summary>
    public const string ACH_AUTO_COLLECT = "ACHIEVEMENT_ID_AUTO_COLLECT";
    public const string ACH_SPEED_BOOSTER = "ACHIEVEMENT_ID_SPEED_BOOSTER";
    public const string ACH_HARD_MODE = "ACHIEVEMENT_ID_HARD_MODE";
}
