// The four scenes and the prefabs, built in code with only the objects, components, fields, tags,
// colliders, animation clips and label keys that the scripts use. Labels hold table keys until the
// scripts put the table's text in their place.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// RegisterPrefabs has to run before any scene method, because the scene methods read the templates
/// it keeps in static fields; Player.Boot calls it first and then loads scene 0.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// RegisterPrefabs fills these fields. LogoScene and MainScene hand the three popups to their
	/// managers, AALaser and Missile take explosion, and MakeGraph gives every graph statusSlot and
	/// point, so all of them stay null until the prefabs are registered.
	/// </summary>
	static GameObject exitPopup, newGamePopup, inputPopup, explosion, statusSlot, point;

	// ---- helpers ----
	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		// A null parent leaves the object at the scene root. Components are added in the listed
		// order, and the object is returned so callers can chain GetComponent.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	/// <summary>
	/// Sets the position relative to the parent and returns the Transform rather than the object,
	/// so the result can go straight into a Transform field, as with the laser's End point and the
	/// robot's LookAt.
	/// </summary>
	static Transform At(this GameObject go, float x, float y, float z) { go.transform.localPosition = new Vector3(x, y, z); return go.transform; }
	/// <summary>
	/// Returns the same object after deactivating it, so a hidden popup or marker can be built and
	/// stored in one expression.
	/// </summary>
	static GameObject Off(this GameObject go) { go.SetActive(false); return go; }
	/// <summary>
	/// Returns the component already there or adds one, so repeated calls on one object share a
	/// single component; Clip relies on this to stack several clips on one Animation.
	/// </summary>
	static T C<T>(this GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }
	/// <summary>
	/// The text defaults to empty, and Player.Screen skips empty labels, so a value label appears
	/// in its listing only once a script writes to it.
	/// </summary>
	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}
	/// <summary>
	/// The delegates are appended to onClick in argument order, so the game's SpeedButton lists
	/// setGameSpeed before onIABPopup.
	/// </summary>
	static UIButton Button(string name, Transform parent, params EventDelegate[] onClick)
	{
		UIButton button = Obj(name, parent).AddComponent<UIButton>();
		button.onClick.AddRange(onClick);
		return button;
	}
	/// <summary>
	/// Wraps code written here, such as hiding the option popup or forwarding the IAB popup's type.
	/// </summary>
	static EventDelegate On(EventDelegate.Callback callback) { return new EventDelegate(callback); }
	/// <summary>
	/// Names a method on the target and binds fixed arguments, so one method serves several
	/// buttons: onNewGame gets false from NewGame and true from HardNewGame.
	/// </summary>
	static EventDelegate On(MonoBehaviour target, string method, params object[] args) { return new EventDelegate(target, method, args); }
	static Animation Clip(GameObject go, string name, float length, string eventName = null, bool loop = false)
	{
		// Because C<Animation> is used, every clip given to one object lands in the same
		// Animation: the robot's model ends up with three clips and the monster's model with five.
		Animation animation = go.C<Animation>();
		AnimationClip clip = new AnimationClip { name = name, length = length, loop = loop };
		// The event is placed at the clip's full length, so it fires as the clip ends: the 0.5 s
		// Explosion clip calls Destroy at 0.5 s, and each popup's 0.3 s Research_Close clip calls
		// Close at 0.3 s.
		if (eventName != null) clip.events.Add(new AnimationEvent { time = length, functionName = eventName });
		animation.clips.Add(clip);
		// Returns the Animation rather than the clip, so callers can set playAutomatically or keep
		// the component in a field.
		return animation;
	}
	static BoxCollider Box(GameObject go, float size, Vector3 center = default(Vector3))
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The size argument gives a cube; other shapes are made by overwriting size afterwards, as
		// the AALaser template does.
		box.size = Vector3.one * size;
		box.center = center;
		return box;
	}
	static SphereCollider Sphere(GameObject go, float radius)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		return sphere;
	}
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		// Templates start inactive and are kept as sources, never as live scene objects.
		go.SetActive(false);
		return go;
	}
	/// <summary>
	/// The object is stored under its own name, so the name passed to Prefab is the lookup key.
	/// </summary>
	static GameObject Register(GameObject go) { Resources.Register(go.name, go); return go; }

	// ---- prefabs ----
	public static void RegisterPrefabs()
	{
		// Each public field of Defines whose name starts with ES_ is read as a string and
		// registered as an empty AudioClip named after that value, so AudioManager.PlayOneShot,
		// which loads clips by name through Resources, finds one for every such sound.
		foreach (FieldInfo f in typeof(Defines).GetFields().Where(f => f.Name.StartsWith("ES_")))
		{
			string sound = (string)f.GetValue(null);
			Resources.Register(sound, new AudioClip { name = sound });
		}

		explosion = Prefab("Explosion");
		explosion.AddComponent<DestroyObject>();
		// It starts playing by itself, and its clip removes it after 0.5 s.
		Clip(explosion, "Explosion", 0.5f, "Destroy").playAutomatically = true;
		Register(explosion);

		exitPopup = Prefab("ExitPopup");
		Popup exit = exitPopup.AddComponent<Popup>();
		// EXIT is a table key; the popup script swaps in the table's text.
		exit.m_Text = Label("ExitText", exitPopup.transform, "EXIT");
		Button("ExitYes", exitPopup.transform, On(exit, "onYes"));
		Button("ExitNo", exitPopup.transform, On(exit, "onNo"));
		Register(exitPopup);

		newGamePopup = Prefab("NewGamePopup");
		NewGamePopup ng = newGamePopup.AddComponent<NewGamePopup>();
		ng.m_Title = Label("NewGameTitle", newGamePopup.transform, "NEWGAMETITLE");
		// The date label starts empty and only shows in Player.Screen once the popup fills it in.
		ng.m_Date = Label("NewGameDate", newGamePopup.transform);
		Button("NewGameYes", newGamePopup.transform, On(ng, "onYes"));
		Button("NewGameNo", newGamePopup.transform, On(ng, "onNo"));
		Register(newGamePopup);

		inputPopup = Prefab("InputPopup");
		InputPopup ip = inputPopup.AddComponent<InputPopup>();
		ip.m_Title = Label("InputTitle", inputPopup.transform, "INPUTTITLE");
		ip.m_InputText = Label("InputText", inputPopup.transform, "INPUTTEXT");
		// Player's type command finds this object by the name InputField and writes straight into
		// its UIInput value.
		ip.m_Input = Obj("InputField", inputPopup.transform, typeof(UIInput)).GetComponent<UIInput>();
		Button("InputYes", inputPopup.transform, On(ip, "onYes"));
		Button("InputNo", inputPopup.transform, On(ip, "onNo"));
		Register(inputPopup);

		statusSlot = Prefab("StatusSlot");
		Status_Slot ss = statusSlot.AddComponent<Status_Slot>();
		ss.m_Title = Label("SlotTitle", statusSlot.transform);
		ss.m_Text = Label("SlotText", statusSlot.transform);
		Register(statusSlot);

		point = Prefab("Point");
		Point pt = point.AddComponent<Point>();
		// The GraphLine sits one level under the point, and the line sprite's Transform sits one
		// level further down, under the Line child.
		pt.m_Line = Obj("Line", point.transform, typeof(GraphLine)).GetComponent<GraphLine>();
		pt.m_Line.m_LineSprite = Obj("LineSprite", pt.m_Line.transform, typeof(UISprite)).transform;
		Register(point);

		// Inside Enemy each template is tagged with its own name, so Player's tap command can aim
		// at an enemy by that name. The last argument is the model's offset, and the collider is
		// centred on that offset too.
		Register(Enemy<Meteor>("Meteor", 0.4f, Vector3.zero));
		Register(Enemy<Slime>("Slime", 0.4f, Vector3.zero));
		Register(Enemy<UFO>("UFO", 0.4f, new Vector3(0, 0, 1.8f)));
		Register(Enemy<AlienBattleShip>("AlienBattleShip", 0.6f, new Vector3(0, 0, 2.4f)));
		// With size 3 and offset z 11, the Monster's collider is a 3-unit cube centred 11 units
		// out, right where its model sits.
		Register(Enemy<Monster>("Monster", 3f, new Vector3(0, 0, 11f)));

		GameObject icon = Prefab("ResearchIcon");
		// The tag and the 0.3-radius sphere make each icon a target for Player.Tap, which aims at
		// the collider's centre.
		icon.tag = Defines.TAG_RESEARCH_ICON;
		icon.AddComponent<ResearchIcon>();
		Sphere(icon, 0.3f);
		Register(icon);

		GameObject laser = Prefab("AALaser");
		AALaser aa = laser.AddComponent<AALaser>();
		Obj("Beam", laser.transform).transform.localScale = new Vector3(0.15f, 1, 0.15f);
		// End sits 10 units out along z from the laser's root.
		aa.m_LastPosition = Obj("End", laser.transform).At(0, 0, 10);
		aa.m_Explosion = explosion;
		// The size is then replaced by 0.3 × 0.3 × 10. With its centre at z 5, the box runs from z
		// 0 to z 10, reaching the End point.
		Box(laser, 0.3f, new Vector3(0, 0, 5)).size = new Vector3(0.3f, 0.3f, 10);
		Register(laser);

		GameObject ufoLaser = Prefab("UFOLaser");
		ufoLaser.AddComponent<UFOLaser>();
		Obj("Beam", ufoLaser.transform).transform.localScale = new Vector3(0.15f, 1, 0.15f);
		Register(ufoLaser);

		GameObject select = Prefab("IconSelect");
		select.AddComponent<IconSelect>();
		// Like the explosion, it plays by itself and calls Destroy as its 0.5 s clip ends.
		Clip(select, "IconSelect", 0.5f, "Destroy").playAutomatically = true;
		Register(select);

		GameObject missile = Prefab("Missile");
		missile.tag = Defines.TAG_MISSILE;
		Missile m = missile.AddComponent<Missile>();
		m.m_Model = Obj("Model", missile.transform);
		// The emitter sits on the missile's root, not on its Model child.
		m.m_Particle = missile.AddComponent<ParticleEmitter>();
		m.m_Explosion = explosion;
		Box(missile, 0.2f);
		Register(missile);

		GameObject robot = Prefab("Robot");
		// This tag is the literal Robot, not a Defines constant; Player's tap robot finds it.
		robot.tag = "Robot";
		Robot r = robot.AddComponent<Robot>();
		r.m_LookAt = Obj("LookAt", robot.transform).At(0, 0, 11);
		// The model hangs under LookAt, 11 units out, and only its run clip loops. Punch and kick
		// join the same Animation through m_Animation.gameObject and last 0.5 s each.
		r.m_Animation = Clip(Obj("Model", r.m_LookAt), "loop_run_funny", 1f, null, true);
		Clip(r.m_Animation.gameObject, "punch_hi_right", 0.5f);
		Clip(r.m_Animation.gameObject, "kick_jump_right", 0.5f);
		// The 3-unit cube is centred at z 11, around the model under LookAt.
		Box(robot, 3f, new Vector3(0, 0, 11));
		Register(robot);

		GameObject fighter = Prefab("SpaceFighter");
		SpaceFighter sf = fighter.AddComponent<SpaceFighter>();
		sf.m_Model = Obj("Model", fighter.transform).transform;
		sf.m_AttackObject = Obj("Attack", fighter.transform);
		Box(fighter, 0.2f);
		Register(fighter);

		GameObject minus = Prefab("Population_Minus");
		minus.AddComponent<UILabel>();
		TweenPosition tp = minus.AddComponent<TweenPosition>();
		// The label rises 40 units while TweenAlpha fades it to 0, and the position tween calls
		// OnFinished on this same object when it ends.
		tp.to = new Vector3(0, 40, 0);
		tp.eventReceiver = minus;
		tp.callWhenFinished = "OnFinished";
		TweenAlpha ta = minus.AddComponent<TweenAlpha>();
		ta.to = 0;
		minus.AddComponent<Population_Minus>();
		Register(minus);

		GameObject target = Prefab("Target");
		target.AddComponent<Target>();
		Register(target);

		GameObject history = Prefab("HistorySlot");
		HistorySlot hs = history.AddComponent<HistorySlot>();
		hs.m_Date = Label("HistoryDate", history.transform);
		hs.m_Title = Label("HistoryTitle", history.transform);
		Register(history);

		GameObject damage = Prefab("DamageSlot");
		DamageSlot ds = damage.AddComponent<DamageSlot>();
		ds.m_Date = Label("DamageDate", damage.transform);
		ds.m_Type = Label("DamageType", damage.transform);
		ds.m_Damage = Label("DamageValue", damage.transform);
		Register(damage);

		GameObject research = Prefab("ResearchSlot");
		ResearchSlot rs = research.AddComponent<ResearchSlot>();
		// Research slots share toggle group 1 and upgrade slots group 2, so a choice in one list
		// leaves the other list's choice alone.
		research.AddComponent<UIToggle>().group = 1;
		rs.m_lbLevel = Label("ResearchLevel", research.transform);
		rs.m_Icon = Obj("ResearchIcon", research.transform, typeof(UISprite)).GetComponent<UISprite>();
		Register(research);

		GameObject upgrade = Prefab("UpgradeSlot");
		Upgrade_Slot us = upgrade.AddComponent<Upgrade_Slot>();
		upgrade.AddComponent<UIToggle>().group = 2;
		us.m_lbLevel = Label("UpgradeLevel", upgrade.transform);
		us.m_Icon = Obj("UpgradeIcon", upgrade.transform, typeof(UISprite)).GetComponent<UISprite>();
		us.m_SelectEffect = Obj("SelectEffect", upgrade.transform);
		us.m_SelectIcon = Obj("SelectIcon", upgrade.transform, typeof(UISprite)).GetComponent<UISprite>();
		us.m_Grade = Obj("Grade", upgrade.transform, typeof(UISprite)).GetComponent<UISprite>();
		Register(upgrade);
	}

	// An enemy: its script and collider on the root; child 0 the model, then spark and particles.
	static GameObject Enemy<T>(string name, float size, Vector3 model) where T : Enemy
	{
		// The tag equals the template name, which is also the Resources key.
		GameObject go = Prefab(name);
		go.tag = name;
		T enemy = go.AddComponent<T>();
		enemy.m_Model = Obj("Model", go.transform).At(model.x, model.y, model.z);
		// The spark child starts hidden.
		enemy.m_Spark = Obj("Spark", go.transform).Off();
		// The collider is a cube of the given side centred on the model offset; for UFO that is a
		// 0.4 cube at z 1.8.
		Box(go, size, model);
		// The type checks decide the extra children. Meteor gets a Frame emitter plus Destroy and
		// Crash particle systems, Slime gets only Destroy and Crash, and UFO and AlienBattleShip
		// get none.
		Meteor meteor = enemy as Meteor;
		if (meteor != null)
		{
			meteor.m_Frame = Obj("Frame", go.transform, typeof(ParticleEmitter));
			meteor.m_Meteor_Destroy = Obj("Destroy", go.transform).AddComponent<ParticleSystem>();
			meteor.m_Meteor_Crash = Obj("Crash", go.transform).AddComponent<ParticleSystem>();
		}
		Slime slime = enemy as Slime;
		if (slime != null)
		{
			slime.m_Slime_Destroy = Obj("Destroy", go.transform).AddComponent<ParticleSystem>();
			slime.m_Slime_Crash = Obj("Crash", go.transform).AddComponent<ParticleSystem>();
		}
		Monster monster = enemy as Monster;
		if (monster != null)
		{
			// The first clip's Animation is kept in m_Gozilla, and the next four calls add to that
			// same component; only the move clip loops.
			monster.m_Gozilla = Clip(enemy.m_Model.gameObject, "godzilla_02_rise", 1f);
			Clip(enemy.m_Model.gameObject, "godzilla_02_attack", 0.8f);
			Clip(enemy.m_Model.gameObject, "godzilla_02_dead", 0.7f);
			Clip(enemy.m_Model.gameObject, "godzilla_02_hit", 0.3f);
			Clip(enemy.m_Model.gameObject, "godzilla_02_move", 1f, null, true);
		}
		return go;
	}

	// ---- scene 0: logo ----
	public static void LogoScene()
	{
		Transform ui = Obj("UI Root", null).transform;
		Obj("LogoManager", null, typeof(LogoManager)).GetComponent<LogoManager>().m_Label = Label("Loading", ui, "Loading");
		// dbAccess, DBManager and DataManager share one object. DataManager receives the three
		// popup templates, and its TestText label hangs under its own object, not under the UI
		// root.
		GameObject go = Obj("DataManager", null, typeof(dbAccess), typeof(DBManager), typeof(DataManager));
		DataManager dm = go.GetComponent<DataManager>();
		dm.m_ExitPopup = exitPopup;
		dm.m_NewGamePopup = newGamePopup;
		dm.m_InputPopup = inputPopup;
		dm.m_TestText = Label("TestText", go.transform);
	}

	static IABPopup IAB(Transform ui, MonoBehaviour manager)
	{
		// The popup is built hidden under the UI root. MainScene uses it with MainManager and
		// GameScene with GameManager.
		GameObject go = Obj("IABPopup", ui, typeof(IABPopup)).Off();
		IABPopup popup = go.GetComponent<IABPopup>();
		popup.m_Title = Label("IABTitle", go.transform);
		popup.m_Text = Label("IABText", go.transform);
		// The lambda reads popup.m_Type at click time, not at build time, so onIABBuy is sent to
		// the manager with whatever type the popup holds when Buy is clicked.
		Button("IABBuy", go.transform, On(() => manager.SendMessage("onIABBuy", popup.m_Type)));
		Button("IABClose", go.transform, On(manager, "onIABClose"));
		return popup;
	}

	// ---- scene 1: main menu ----
	public static void MainScene()
	{
		Transform ui = Obj("UI Root", null).transform;
		MainManager mm = Obj("MainManager", null, typeof(MainManager)).GetComponent<MainManager>();
		mm.m_ExitPopup = exitPopup;
		mm.m_NewGamePopup = newGamePopup;
		mm.m_InputPopup = inputPopup;
		mm.m_Label_Title = Label("Title", ui, "TITLE");
		mm.m_Label_New = Label("NewGame", ui, "NEWGAME");
		// These menu entries are labels with a UIButton on the same object, so the object Player
		// clicks is the label itself.
		mm.m_Label_New.gameObject.AddComponent<UIButton>().onClick.Add(On(mm, "onNewGame", false));
		mm.m_Label_Hard = Label("HardNewGame", ui, "HNEWGAME");
		mm.m_Label_Hard.gameObject.AddComponent<UIButton>().onClick.Add(On(mm, "onNewGame", true));
		mm.m_Label_Load = Label("LoadGame", ui, "LOADGAME");
		mm.m_Label_Load.gameObject.AddComponent<UIButton>().onClick.Add(On(mm, "onLoadGame"));
		mm.m_Label_News = Label("News", ui);
		mm.m_Label_News.gameObject.AddComponent<UIButton>().onClick.Add(On(mm, "onNews"));
		// GooglePlus starts hidden, and SignIn below carries only its script, with no button.
		mm.m_GooglePlus = Obj("GooglePlus", ui).Off();
		Obj("SignIn", ui, typeof(Singin));
		Button("Share", ui, On(mm, "onShare"));
		Button("Achievement", ui, On(mm, "onAchieve"));
		Button("Leaderboard", ui, On(mm, "onLeader"));
		Button("Community", ui, On(mm, "onCommunity"));
		Button("OptionButton", ui, On(mm, "onOption"));
		// The option popup starts hidden and holds the reset and test objects; its close button
		// only deactivates it.
		mm.m_OptionPopup = Obj("OptionPopup", ui).Off();
		Obj("DataReset", mm.m_OptionPopup.transform, typeof(DataResetBtn));
		Obj("Test", mm.m_OptionPopup.transform, typeof(TestButton));
		Button("OptionClose", mm.m_OptionPopup.transform, On(() => mm.m_OptionPopup.SetActive(false)));
		mm.m_SpeedButton = Button("Speed", ui, On(mm, "onSpeed"));
		mm.m_SpeedButton.normalSprite = "icon_speed_0";
		mm.m_AutoButton = Button("Auto", ui, On(mm, "onAuto"));
		// AutoOn starts hidden and AutoLock shown, both under the Auto button.
		mm.m_AutoButtonOn = Obj("AutoOn", mm.m_AutoButton.transform).Off();
		mm.m_AutoButtonLock = Obj("AutoLock", mm.m_AutoButton.transform);
		mm.m_IABPopup = IAB(ui, mm);
		// The boost popup starts hidden, and its three labels start empty.
		GameObject boost = Obj("StartBoostPopup", ui, typeof(StartBoostPopup)).Off();
		mm.m_StartBoostPopup = boost.GetComponent<StartBoostPopup>();
		mm.m_StartBoostPopup.m_Title = Label("BoostTitle", boost.transform);
		mm.m_StartBoostPopup.m_Desc = Label("BoostDesc", boost.transform);
		mm.m_StartBoostPopup.m_Text = Label("BoostText", boost.transform);
	}

	// ---- scene 3: intro ----
	public static void IntroScene()
	{
		Transform ui = Obj("UI Root", null).transform;
		Intro intro = Obj("Intro", ui, typeof(Intro)).GetComponent<Intro>();
		// The label hangs under the Intro object itself and holds the INTRO key.
		intro.m_Intro = Label("IntroText", intro.transform, "INTRO");
	}

	// A game button and its popup, which closes through its Research_Close clip.
	static GameButton PopupButton(Transform ui, string name, int kind, GameObject popup, Transform closeParent)
	{
		// GameButton shares its object with a UIButton, so clicking the button's name reaches it.
		GameButton button = Obj(name, ui, typeof(UIButton), typeof(GameButton)).GetComponent<GameButton>();
		button.m_BtnKind = kind;
		button.m_Popup = popup;
		// The select marker is named after the button, for example ResearchButtonSelect, and
		// starts hidden.
		button.m_Select = Obj(name + "Select", button.transform).Off();
		button.m_ButtonImg = Obj(name + "Image", button.transform, typeof(UISprite)).GetComponent<UISprite>();
		// Each popup gets its own Research_Close clip whatever the button, with Close firing at
		// 0.3 s.
		Clip(popup, "Research_Close", 0.3f, "Close");
		// The close object goes under closeParent, which every call here sets to the popup's own
		// transform. It is linked to the same button and select marker.
		PopupClose close = Obj(name + "Close", closeParent, typeof(PopupClose)).GetComponent<PopupClose>();
		close.m_Button = button;
		close.m_Select = button.m_Select;
		return button;
	}

	static Graph MakeGraph(string name, Transform parent, int kind, params string[] titles)
	{
		Graph graph = Obj(name, parent, typeof(Graph)).GetComponent<Graph>();
		graph.m_GraphKind = kind;
		// The titles are table keys kept in order: MoneyGraph gets seven and PopulationGraph six.
		graph.m_Title = titles;
		graph.m_Grid = Obj(name + "Grid", graph.transform, typeof(UIGrid)).transform;
		// Both templates come from RegisterPrefabs.
		graph.m_StatusSlot = statusSlot;
		graph.m_Point = point;
		graph.m_Desc = new Desc[2];
		for (int i = 0; i < 2; i++)
		{
			// Index 0 is named First and index 1 Last. For MoneyGraph that yields MoneyGraphFirst
			// with labels MoneyGraphFirstValue and MoneyGraphFirstDate, and likewise
			// MoneyGraphLast.
			Desc desc = Obj(name + (i == 0 ? "First" : "Last"), graph.transform, typeof(Desc)).GetComponent<Desc>();
			desc.m_Desc = Label(desc.name + "Value", desc.transform);
			desc.m_Date = Label(desc.name + "Date", desc.transform);
			graph.m_Desc[i] = desc;
		}
		return graph;
	}

	// ---- scene 2: the game ----
	public static void GameScene()
	{
		// Root holds the 3D world: Earth, the moon pivot, the cloud, the meteor anchor, the guard
		// and auto research.
		Transform root = Obj("Root", null).transform;
		GameObject earthObject = Obj("Earth", root, typeof(MeshRenderer));
		earthObject.tag = Defines.TAG_EARTH;
		// The tag and the radius-1 sphere let Player.Tap aim at Earth, and the 5 s rotation clip
		// loops and starts by itself.
		Sphere(earthObject, 1f);
		Clip(earthObject, "Earth_Rotate", 5f, null, true).playAutomatically = true;
		Earth earth = earthObject.AddComponent<Earth>();

		// The UI root sits 1000 units up on y, and every game label and button below hangs from
		// it.
		Transform ui = Obj("UI Root", null).At(0, 1000, 0);
		GameManager gm = Obj("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
		gm.m_Earth = earth;
		gm.m_Root = root;
		gm.m_2dRoot = ui;
		gm.m_TutoCount = new int[4];

		GameObject moon = Obj("MoonPivot", root, typeof(Moon));
		GameObject moonBody = Obj("Moon", moon.transform);
		// The moon body sits 3 units along x from its pivot, with a 0.3-radius sphere and its own
		// tag.
		moonBody.At(3, 0, 0);
		moonBody.tag = Defines.TAG_MOON;
		Sphere(moonBody, 0.3f);
		moon.GetComponent<Moon>().m_Moon = moonBody.transform;
		Obj("Cloud", root, typeof(MeshRenderer), typeof(Cloud));
		gm.m_MeteorRotation = Obj("MeteorRotation", root).transform;
		// MeteorPosition sits 8 units along MeteorRotation's z axis, so turning the parent swings
		// the point around the world centre while it stays 8 units away.
		gm.m_MeteorPosition = Obj("MeteorPosition", gm.m_MeteorRotation).At(0, 0, 8);

		Transform tool = Obj("CameraTool", null).transform;
		// No other scene or template built here has a Camera, so Player.Tap projects through this
		// one. It sits at z -12 under CameraTool, which Camera_Handle gets as its move tool.
		GameObject cameraObject = Obj("MainCamera", tool, typeof(Camera));
		cameraObject.At(0, 0, -12);
		cameraObject.AddComponent<Camera_Handle>().m_CameraMoveTool = tool;
		gm.m_MainCamera = cameraObject.transform;

		// The guard starts hidden at scale 0.3, with a radius-10 sphere as its range, Range and
		// Billboard children, and two range materials.
		GameObject guardObject = Obj("MeteorGaurd", root).Off();
		guardObject.transform.localScale = Vector3.one * 0.3f;
		gm.m_MeteorGaurd = guardObject.AddComponent<MeteorGaurd>();
		gm.m_MeteorGaurd.m_RangeCollider = Sphere(guardObject, 10f);
		gm.m_MeteorGaurd.m_Range = Obj("Range", guardObject.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		gm.m_MeteorGaurd.m_Billboard = Obj("Billboard", guardObject.transform).transform;
		gm.m_MeteorGaurd.m_RangeMaterial = new[] { new Material(), new Material() };
		// AutoResearch starts hidden at z -1.5, on the camera's side of Earth. It is untagged, so
		// only the click command reaches it.
		gm.m_AutoResearch = Obj("AutoResearch", root, typeof(AutoResearch)).Off();
		gm.m_AutoResearch.At(0, 0, -1.5f);
		Sphere(gm.m_AutoResearch, 0.3f);
		gm.m_Touchs = new[] {
			Obj("Touch0", root, typeof(SpriteAnimation)).Off().GetComponent<SpriteAnimation>(),
			Obj("Touch1", root, typeof(SpriteAnimation)).Off().GetComponent<SpriteAnimation>() };

		// Each title label holds a table key, while the value label beside it starts empty.
		gm.m_Date_Title = Label("DateTitle", ui, "DATE");
		gm.m_Date = Label("Date", ui);
		gm.m_Temperature_Title = Label("TemperatureTitle", ui, "TEMPERATURE");
		gm.m_Temperature = Label("Temperature", ui);
		gm.m_Money_Title = Label("MoneyTitle", ui, "MONEY");
		gm.m_Money = Label("Money", ui);
		gm.m_Population_Title = Label("PopulationTitle", ui, "POPULATION");
		gm.m_Population = Label("Population", ui);
		gm.m_ResearchPointBox = Obj("ResearchPointBox", ui);
		gm.m_ResearchPoint = Label("ResearchPoint", gm.m_ResearchPointBox.transform);
		gm.m_Population_Slot = Obj("PopulationSlot", ui).transform;
		gm.m_DroughtIcon = Obj("DroughtIcon", ui);
		gm.m_TyphoonIcon = Obj("TyphoonIcon", ui);
		gm.m_FoodLackIcon = Obj("FoodLackIcon", ui);
		gm.m_Save = Obj("Save", ui).Off();
		gm.m_TutoArrow = Obj("TutoArrow", ui).Off();
		gm.m_BlinkObject = Obj("Blink", ui, typeof(UI2DSprite)).Off();
		gm.m_lbExplosionCount = Label("ExplosionCount", ui);
		// The Explosion button calls setAllEnemyDestroy with false.
		Button("Explosion", ui, On(gm, "setAllEnemyDestroy", false));

		// research, upgrade and status popups
		GameObject researchObject = Obj("ResearchUI", ui).Off();
		// The research, upgrade and status popups are each built hidden under the UI root.
		Research_UI research = researchObject.AddComponent<Research_UI>();
		research.m_Grid = Obj("ResearchGrid", researchObject.transform).transform;
		research.m_Research_Need = Label("ResearchNeed", researchObject.transform, "RESEARCHNEED");
		research.m_Desc = Label("ResearchDesc", researchObject.transform);
		research.m_Cost = Label("ResearchCost", researchObject.transform);
		research.m_lbName = Label("ResearchName", researchObject.transform);
		gm.m_ResearchUI = research;

		GameObject upgradeObject = Obj("UpgradeUI", ui).Off();
		Upgrade_UI upgrade = upgradeObject.AddComponent<Upgrade_UI>();
		upgrade.m_Grid = Obj("UpgradeGrid", upgradeObject.transform).transform;
		upgrade.m_Upgrade_Need = Label("UpgradeNeed", upgradeObject.transform, "UPGRADENEED");
		upgrade.m_Desc = Label("UpgradeDesc", upgradeObject.transform);
		upgrade.m_Cost = Label("UpgradeCost", upgradeObject.transform);
		upgrade.m_lbName = Label("UpgradeName", upgradeObject.transform);
		gm.m_UpgradeUI = upgrade;

		GameObject statusObject = Obj("StatusUI", ui).Off();
		Status_UI status = statusObject.AddComponent<Status_UI>();
		Transform s = statusObject.transform;
		status.m_Graph = new[] {
			MakeGraph("MoneyGraph", s, 1, "TOTALDEFENSE", "MONEYNOW", "REVENUE", "MISSILECOST", "AACOST", "FIGHTERCOST", "ROBOTCOST"),
			MakeGraph("PopulationGraph", s, 2, "POPULATIONTOTAL", "POPULATIONNOW", "DELIVERY", "NATURALDEATH", "ACCIDENTALDEATH", "WARMINGDEATH") };
		status.m_History = Obj("History", s).Off();
		status.m_HistoryPanel = Obj("HistoryPanel", status.m_History.transform, typeof(UIPanel)).GetComponent<UIPanel>();
		status.m_HistoryGrid = Obj("HistoryGrid", status.m_HistoryPanel.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		GameObject damageTab = Obj("Damage", s).Off();
		status.m_DamagePanel = Obj("DamagePanel", damageTab.transform, typeof(UIPanel)).GetComponent<UIPanel>();
		status.m_DamageGrid = Obj("DamageGrid", status.m_DamagePanel.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		// Only the money graph stays active; the population graph, History and Damage start
		// hidden.
		status.m_Graph[1].gameObject.SetActive(false);
		status.m_HistoryList = new System.Collections.Generic.List<GameObject>();
		status.m_DamageList = new System.Collections.Generic.List<GameObject>();
		status.m_Alliance = Label("Alliance", s, "ALLIANCE");
		string[] tabKeys = { "MONEYTAB", "POPULATIONTAB", "HISTORYTAB", "DAMAGETAB" };
		string[] tabNames = { "MoneyTab", "PopulationTab", "HistoryTab", "DamageTab" };
		// Index i ties together tabKeys[i], tabNames[i] and tabs[i], so the label MoneyTab holds
		// MONEYTAB and controls the money graph.
		GameObject[] tabs = { status.m_Graph[0].gameObject, status.m_Graph[1].gameObject, status.m_History, damageTab };
		Tab_Btn[] tabButtons = new Tab_Btn[4];
		status.m_Tab = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			status.m_Tab[i] = Label(tabNames[i], s, tabKeys[i]);
			tabButtons[i] = status.m_Tab[i].gameObject.AddComponent<Tab_Btn>();
			tabButtons[i].m_TabId = i;
			// All four Tab_Btn share the same tabs and tabButtons arrays, so each one can reach
			// every tab and every tab button; the two colours are white and mid grey.
			tabButtons[i].m_Tab = tabs;
			tabButtons[i].m_TabBtn = tabButtons;
			tabButtons[i].m_Color = new[] { Color.white, new Color(0.5f, 0.5f, 0.5f) };
			tabButtons[i].m_StatusUI = status;
		}

		// The kinds follow array order, 0 to 2. The status call passes s, which is statusObject's
		// own transform.
		gm.m_GameButton = new[] {
			PopupButton(ui, "ResearchButton", 0, researchObject, researchObject.transform),
			PopupButton(ui, "UpgradeButton", 1, upgradeObject, upgradeObject.transform),
			PopupButton(ui, "StatusButton", 2, statusObject, s) };
		// Each button gets the other two, in array order: ResearchButton's m_AnotherButtons holds
		// UpgradeButton, then StatusButton.
		foreach (GameButton b in gm.m_GameButton) b.m_AnotherButtons = gm.m_GameButton.Where(o => o != b).ToArray();

		// news
		GameObject newsObject = Obj("NewsPanel", ui).Off();
		NewsPanel news = newsObject.AddComponent<NewsPanel>();
		news.m_Title = Label("NewsTitle", newsObject.transform);
		// The ticker object carries the UILabel, News and a BoxCollider together, and News is
		// given a reference back to the panel.
		GameObject ticker = Obj("NewsTicker", newsObject.transform, typeof(UILabel));
		news.m_News = ticker.AddComponent<News>();
		news.m_News.m_lbNews = ticker.GetComponent<UILabel>();
		news.m_News.m_Collider = ticker.AddComponent<BoxCollider>();
		news.m_News.m_NewsPanel = news;
		news.m_NewsPopup = Obj("NewsPopup", newsObject.transform).Off();
		news.m_PopupTitle = Label("NewsPopupTitle", news.m_NewsPopup.transform);
		news.m_PopupText = Label("NewsPopupText", news.m_NewsPopup.transform);
		news.m_PopupEffect = Label("NewsPopupEffect", news.m_NewsPopup.transform);
		Button("NewsPopupClose", news.m_NewsPopup.transform, On(news, "PopupClose"));
		// The six effect entries are table keys.
		news.m_Effect_Type = new[] { "EFFECT1", "EFFECT2", "EFFECT3", "EFFECT4", "EFFECT5", "EFFECT6" };
		gm.m_NewsPanel = news;

		// special attacks, purchases, karma, result
		gm.m_SAButton = new SpecialAttackButton[2];
		string[] attackNames = { "FighterButton", "RobotButton" };
		for (int i = 0; i < 2; i++)
		{
			// The special attack buttons start hidden, with kind 0 for FighterButton and 1 for
			// RobotButton; their select markers start hidden too.
			GameObject go = Obj(attackNames[i], ui).Off();
			SpecialAttackButton button = go.AddComponent<SpecialAttackButton>();
			button.m_BtnKind = i;
			button.m_Button = go.AddComponent<UIButton>();
			button.m_Select = Obj(attackNames[i] + "Select", go.transform).Off();
			gm.m_SAButton[i] = button;
		}
		// onIABPopup receives a title key, a text key and 1 here, while AutoButton passes 0.
		gm.m_SpeedButtonImage = Button("SpeedButton", ui, On(gm, "setGameSpeed"), On(gm, "onIABPopup", "SPEEDTITLE", "SPEED", 1));
		gm.m_SpeedButtonImage.normalSprite = "icon_speed_0";
		gm.m_AutoResearchButtonImage = Button("AutoButton", ui, On(gm, "onIABPopup", "AUTOCOLLECTTITLE", "AUTOCOLLECT", 0));
		gm.m_AutoResearchButtonImage.normalSprite = "icon_auto_0";
		gm.m_IABPopup = IAB(ui, gm);

		// The karma popup starts hidden, and its close button calls the popup's own onClose.
		gm.m_KarmaPopup = Obj("KarmaPopup", ui).Off();
		KarmaPopup karma = gm.m_KarmaPopup.AddComponent<KarmaPopup>();
		karma.m_Title = Label("KarmaTitle", gm.m_KarmaPopup.transform, "KARMATITLE");
		karma.m_Text = Label("KarmaText", gm.m_KarmaPopup.transform, "KARMA");
		Button("KarmaClose", gm.m_KarmaPopup.transform, On(karma, "onClose"));

		// The result page starts hidden; ResultShare calls onShare with false.
		gm.m_ResultPage = Obj("ResultPage", ui).Off();
		Button("ResultMain", gm.m_ResultPage.transform, On(gm, "MainScene"));
		Button("ResultShare", gm.m_ResultPage.transform, On(gm, "onShare", false));
		Button("ResultLeaderboard", gm.m_ResultPage.transform, On(gm, "onLeader"));
		Button("ResultAchievement", gm.m_ResultPage.transform, On(gm, "onAchieve"));
		Button("ResultCommunity", gm.m_ResultPage.transform, On(gm, "onCommunity"));
	}
}
