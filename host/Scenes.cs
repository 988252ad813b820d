// The game's scenes, which Unity's editor would hold, made in code: each builder makes the
// objects that the scripts look up or reference, under the names the code uses, and wires them
// as the scene would. Every other reference gets a blank placeholder named after its field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Each builder calls Fill only after it has made and wired its own objects, so Fill covers just
/// the references still left empty.
/// </summary>
static class Scenes
{
	// How many entries the arrays hold that the code indexes.
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
	{
		{ "particleFx", 4 }, { "sfxDecompte", 4 }, { "txtDecompte", 2 }, { "imgTrack", 9 },
		{ "sprites", 8 }, { "TextShip", 7 }, { "lvlPos", 8 },
	};

	// Which panel a placeholder sits in, so that it shows and hides with it.
	static readonly Dictionary<string, string> panels = new Dictionary<string, string>
	{
		{ "ManagerTrack.txtLap", "Canvas" }, { "ManagerTrack.txtPos", "Canvas" }, { "ManagerTrack.txtChrono", "Canvas" },
		{ "ManagerTrack.txtDecompte", "Canvas" }, { "newRanker.TextUI", "Canvas" }, { "newRanker.TextShip", "Canvas" },
		{ "BOOSTMANUAL.txtboost", "Canvas" }, { "BOOSTMANUAL.btnBoost", "Canvas" }, { "ManagerTrack.infoLapTxt", "infoLap" },
		{ "ManagerTrack.txtFinalPos", "panelTrack" }, { "ManagerTrack.txtUnlock", "panelTrack" },
		{ "ManagerTrack.btnNext", "panelTrack" }, { "ManagerTrack.showRank", "panelTrack" },
		{ "ManagerTrack.txtInfoStartRace", "CanvasShow" }, { "ArrayRanking.txtRank", "panelRanking" },
		{ "ArrayRanking.txtLoad", "panelLoad" }, { "MenuChoice.txtTrack", "menuRace" }, { "MenuChoice.txtRank", "menuRace" },
		{ "MenuChoice.TxtNbOfTrack", "menuRace" }, { "MenuChoice.txtMoney", "menuShop" },
		{ "MenuChoice.txtPriceAcc", "menuShop" }, { "MenuChoice.txtPriceSpeed", "menuShop" }, { "MenuChoice.txtPriceSteer", "menuShop" },
		{ "MenuChoice.txtAddAcc", "menuShop" }, { "MenuChoice.txtAddSpeed", "menuShop" }, { "MenuChoice.txtAddSteer", "menuShop" },
		{ "MenuChoice.txtTactile", "menuCustom" }, { "MenuChoice.txtAccelerometer", "menuCustom" },
		{ "MenuChoice.txtLoad", "panelLoad" }, { "MenuChoice.info01", "panelLoad" }, { "MenuChoice.info02", "panelLoad" },
	};

	public static void Register()
	{
		// Indexes 2 to 9 all use the Track builder, so the eight tracks share one layout.
		Engine.scenes[0] = Splash;
		Engine.scenes[1] = Menu;
		for (int track = 2; track <= 9; track++)
			Engine.scenes[track] = Track;
		Engine.scenes[10] = Ranking;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static BoxCollider Box(string name, Transform parent, string tag, bool trigger, Vector3 at, Vector3 size)
	{
		BoxCollider box = Make(name, parent, at.x, at.y, at.z).AddComponent<BoxCollider>();
		box.gameObject.tag = tag;
		box.isTrigger = trigger;
		box.size = size;
		return box;
	}

	static void Splash()
	{
		Add<splash>("Splash");
		Fill();
	}

	static void Menu()
	{
		MainMenu main = Add<MainMenu>("MainMenu");
		main.speedAlphaTitle = 0.5f;
		main.speedCam = 1;
		main.ImgStart = Add<Image>("BtnStart");
		main.ImgStart.gameObject.AddComponent<Button>();
		main.cam = Add<Camera>("Main Camera").transform;
		main.parentPointAnimCam = Make("Viewpoints").transform;
		for (int point = 0; point < 3; point++)
			Make("Viewpoint" + point, main.parentPointAnimCam, point * 2 - 2, 1, -4);
		GameObject ship = Make("Ship");
		// The material of this Renderer is handed to MenuChoice below, so both refer to the same
		// Material object.
		main.ship = ship.AddComponent<Renderer>();
		ship.AddComponent<RotateObj>().enabled = false;
		MenuChoice menus = Add<MenuChoice>("Menus");
		menus.enabled = false;
		menus.guiguiSpeed = 2;
		menus.ship = ship;
		menus.coquePlayer = main.ship.material;
		menus.btnStart = main.ImgStart.gameObject;
		main.menus = menus.gameObject;
		main.txtCopyright = Add<Text>("txtCopyright");
		menus.copyRight = main.txtCopyright.gameObject;
		GameObject services = Make("PlayServices");
		services.AddComponent<JSUseExample>();
		services.AddComponent<CSharpAPIHelper>();
		Fill();
		// These panels are placeholders that Fill makes, so they can only be hidden after it runs.
		foreach (GameObject panel in new[] { menus.menuCustom, menus.menuShop, menus.menuModeGame, menus.menuErase })
			panel.SetActive(false);
	}

	static void Track()
	{
		// Height 1 at y -0.5 puts the road's top at y 0. Length 400 at z 180 spans z -20 to 380,
		// and width 20 spans x -10 to 10.
		GameObject road = Box("Road", null, "road", false, new Vector3(0, -0.5f, 180), new Vector3(20, 1, 400)).gameObject;
		road.AddComponent<Renderer>();
		road.AddComponent<uvScroll>().scroll = new Vector2(0, 1);
		// Centred at x ±10.5 with width 1, the walls' inner faces meet the road's edges at x ±10.
		Box("WallLeft", null, "Untagged", false, new Vector3(-10.5f, 2, 180), new Vector3(1, 4, 400));
		Box("WallRight", null, "Untagged", false, new Vector3(10.5f, 2, 180), new Vector3(1, 4, 400));
		Transform checkpoints = Make("Checkpoints").transform;
		checkpoints.gameObject.AddComponent<DebugCP>().scale = new Vector3(20, 4, 1);
		for (int cp = 1; cp <= 3; cp++)
			Box("CP_" + cp, checkpoints, "Untagged", true, new Vector3(0, 2, cp * 20), new Vector3(20, 4, 1));
		Box("Boost", null, "boost", true, new Vector3(0, 1, 30), new Vector3(2, 2, 2));
		// Coins sit at z 5 to 23, every 2 units, before the boost at z 30.
		for (int coin = 0; coin < 10; coin++)
			Box("Coin", null, "Money", true, new Vector3(0, 1, 5 + coin * 2), new Vector3(1, 2, 1));
		// Templates are kept 1000 units below the track. Their world y of -1000 under this parent
		// gives them a local y of 0.
		Transform prefabs = Make("Prefabs", null, 0, -1000, 0).transform;
		Transform cpPrefab = Box("CP_0", prefabs, "Untagged", true, new Vector3(0, -1000, 0), new Vector3(20, 4, 1)).transform;
		Transform bonusPrefab = Box("Bonus", prefabs, "boost", true, new Vector3(0, -1000, 0), new Vector3(2, 2, 2)).transform;

		GameObject canvas = Make("Canvas");
		GameObject canvasShow = Make("CanvasShow");
		Add<Image>("ProgressBarManualBoost", canvas.transform);
		Add<Image>("ValueManuelBoostBar", canvas.transform);
		GameObject touch = Make("TouchButtons");
		Add<tactileBtn>("Button_turnLeft", touch.transform);
		Add<tactileBtn>("Button_turnRight", touch.transform);

		GameObject folder = Make("Ships");
		// Index 0 is the player. The seven entries line up with xs and with newRanker's seven
		// tracker fields below.
		string[] names = { "Player", "CPU", "02", "03", "04", "05", "06" };
		float[] xs = { 0, -6, -3, 3, 6, -4.5f, 4.5f };
		GameObject[] ships = new GameObject[names.Length];
		for (int s = 0; s < ships.Length; s++)
		{
			// The first five ships start in a row at z 0, and the last two start 4 units behind.
			GameObject ship = ships[s] = Make(names[s], folder.transform, xs[s], 0, s < 5 ? 0 : -4);
			CharacterController cc = ship.AddComponent<CharacterController>();
			// MoveMeshShip is held as a SpiderPlayer, so it must derive from it. Only the player
			// gets it.
			SpiderPlayer drive = s == 0 ? ship.AddComponent<MoveMeshShip>() : ship.AddComponent<SpiderPlayer>();
			drive.cc = drive.ccShip = cc;
			EditTrack edit = ship.AddComponent<EditTrack>();
			edit.enabled = false;
			edit.cp = cpPrefab;
			edit.bonus = bonusPrefab;
			edit.tpsMaxOfCrea = 1;
			edit.offset = 1;
			edit.canvasGame = new[] { canvas, touch };
			ship.AddComponent<WaypointProgressTracker>().loopLength = Loop.Length;
			ship.AddComponent<Loop>();
			ship.AddComponent<Ranker>();
			// The player gets no AI and no CPU booster. Only the last CPU also gets a Booster.
			if (s == 0) continue;
			ship.AddComponent<AiBehaviour>().antiCollide = 1;
			if (s == 6)
			{
				Booster booster = ship.AddComponent<Booster>();
				booster.maxSpeed = 30;
				booster.speedBoost = 60;
				booster.acc = 5;
				booster.maxTimeBoost = 3;
			}
			ship.AddComponent<BoosterCpu>().maxTimeBoost = 3;
		}

		GameObject player = ships[0];
		GameObject rig = Make("CameraRig");
		rig.AddComponent<TrackingObject>().trackingTarget = player;
		GameObject playerCam = Make("PlayerCamera", rig.transform);
		playerCam.AddComponent<AudioListener>();
		GameObject camShow = Make("FlyoverCamera");
		camShow.AddComponent<Camera>();
		camShow.AddComponent<AudioListener>();
		player.AddComponent<lookCP>().parentCP = checkpoints;
		player.AddComponent<playerGetSkills>();
		BoosterPlayer boost = player.AddComponent<BoosterPlayer>();
		boost.player = player;
		boost.globalCam = playerCam.AddComponent<Camera>();
		boost.maxTimeBoost = 3;
		player.AddComponent<BOOSTMANUAL>();

		GameObject manager = Make("Manager_Track");
		ManagerTrack track = manager.AddComponent<ManagerTrack>();
		track.maxLap = 3;
		track.parentShip = folder.transform;
		track.folderShips = folder;
		track.player = player.transform;
		track.cam = playerCam.transform;
		track.playerCam = playerCam;
		track.camShow = camShow;
		track.canvas = canvas;
		track.canvasShow = canvasShow;
		track.uiTactile = touch;
		track.posCamTPS = new Vector3(0, 3, -6);
		track.posCamFPS = new Vector3(0, 1, 0.5f);
		track.parentPointShow = Make("Flyover");
		for (int point = 0; point < 3; point++)
			Make("FlyoverPoint" + point, track.parentPointShow.transform, 0, 10, point * 50);
		newRanker ranker = manager.AddComponent<newRanker>();
		WaypointProgressTracker[] trackers = ships.Select(s => s.GetComponent<WaypointProgressTracker>()).ToArray();
		ranker.m_progressTrackerPlayer = trackers[0];
		ranker.m_progressTrackerCpu01 = trackers[1];
		ranker.m_progressTrackerCpu02 = trackers[2];
		ranker.m_progressTrackerCpu03 = trackers[3];
		ranker.m_progressTrackerCpu04 = trackers[4];
		ranker.m_progressTrackerCpu05 = trackers[5];
		ranker.m_progressTrackerCpu06 = trackers[6];

		// Placed with a roll, as an object of the editor's scene can be, so its tilt to the road shows.
		GameObject flyer = Make("Sonic", null, 8, 1, 0);
		flyer.transform.rotation = Quaternion.Euler(0, 0, 20);
		flyer.AddComponent<sonic>().speedAngle = 1;
		GameObject mover = Make("MoveShip", null, -8, 0, -10);
		MoveShip move = mover.AddComponent<MoveShip>();
		move.cc = mover.AddComponent<CharacterController>();
		move.speed = 5;
		// Fill must come first, because showRank stays null until Fill makes its placeholder.
		Fill();
		// Hidden until the end screen of track 9 shows it.
		track.showRank.SetActive(false);
	}

	static void Ranking()
	{
		Add<ArrayRanking>("Ranking").bgm = Add<AudioSource>("Music");
		Fill();
	}

	// Gives every empty reference of the scene's scripts a blank placeholder, then puts the
	// placeholders that belong to a panel into it.
	static void Fill()
	{
		List<KeyValuePair<GameObject, string>> moves = new List<KeyValuePair<GameObject, string>>();
		// This is a snapshot, because Placeholder adds objects to Engine.objects during the loop.
		// The new placeholders' own fields are not filled.
		foreach (Component c in Engine.objects.SelectMany(g => g.GetComponents<Component>()).ToList())
			foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(c) != null) continue;
				object value = Placeholder(field.FieldType, field.Name);
				field.SetValue(c, value);
				string panel;
				// Keyed by the declaring type, so a field inherited by a subclass still matches
				// its base type's entry.
				if (panels.TryGetValue(field.DeclaringType.Name + "." + field.Name, out panel))
					foreach (object part in value as Array ?? new[] { value })
						moves.Add(new KeyValuePair<GameObject, string>(Owner(part), panel));
			}
		// Moved only after the loop, since a panel such as menuRace may itself be a placeholder
		// made later in it.
		foreach (KeyValuePair<GameObject, string> move in moves)
			move.Key.transform.parent = Engine.objects.First(g => g.name == move.Value).transform;
	}

	static GameObject Owner(object part)
	{
		return part as GameObject ?? ((Component)part).gameObject;
	}

	static object Placeholder(Type type, string name)
	{
		int size;
		if (type == typeof(GameObject)) return new GameObject(name);
		// Every GameObject already makes its own Transform, so a Transform field takes that one
		// instead of a second.
		if (typeof(Component).IsAssignableFrom(type)) return type == typeof(Transform) ? new GameObject(name).transform : new GameObject(name).AddComponent(type);
		if (type == typeof(Material) || type == typeof(Sprite))
		{
			UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
			blank.name = name;
			return blank;
		}
		// Other types, and arrays not listed in sizes, stay null.
		if (!type.IsArray || !sizes.TryGetValue(name, out size)) return null;
		Array array = Array.CreateInstance(type.GetElementType(), size);
		// Elements are named after the field and index, for example imgTrack0 to imgTrack8.
		// Value-type elements keep their default.
		for (int i = 0; i < size; i++)
			if (!type.GetElementType().IsValueType)
				array.SetValue(Placeholder(type.GetElementType(), name + i), i);
		return array;
	}
}
