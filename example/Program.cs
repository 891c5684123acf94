// The start: a console host that does the engine's part on the stand-in of stubs/. It builds each
// scene in code when it is loaded, takes its steps from the arguments and prints each screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every scene is made in code: a builder creates the GameObjects, adds the scripts and sets the
/// fields they read, and Main and Step drive the frames that run them.
/// </summary>
public static class Program
{
	/// <summary>
	/// Enough frames for the result screen to count up any score and coins.
	/// </summary>
	const int framesPerStep = 1000;
	/// <summary>
	/// The loaded scene's GameObjects.
	/// </summary>
	public static List<GameObject> scene = new List<GameObject>();
	/// <summary>
	/// Keyed by the scene names in Global; loading a name that is missing throws
	/// KeyNotFoundException inside RunFrame.
	/// </summary>
	static Dictionary<string, Action> builders = new Dictionary<string, Action>
	{
		{ Global.game_start, BuildGameStart },
		{ Global.loading, BuildLoading },
		{ Global.game_scene, BuildGame },
		{ Global.game_result, BuildGameResult },
		{ Global.hero_scene, BuildHero },
	};

	/// <summary>
	/// Arguments: the first scene's name, then steps: the name of a GameObject to click, or
	/// field=value for a field of the current run.
	/// </summary>
	public static void Main(string[] args)
	{
		// LoadLevel only records the name, so the clear and the build happen in the first
		// RunFrame, after the old objects are marked destroyed and before any Start runs.
		Application.levelLoader = level => { scene.Clear(); builders[level](); };
		// args must hold at least the first scene's name, or this throws IndexOutOfRangeException.
		Application.LoadLevel(args[0]);
		Play();
		for (int i = 1; i < args.Length; ++i)
		{
			Step(args[i]);
			Play();
		}
	}

	public static void Step(string step)
	{
		Console.WriteLine("> " + step);
		// "life=25" splits into two parts and sets a field; a step with no '=' or with two of them
		// is clicked instead.
		string[] parts = step.Split('=');
		// Find only matches a GameObject that is active in the hierarchy, so a hidden button
		// counts as missing.
		GameObject clicked = GameObject.Find(step);
		if (parts.Length == 2)
		{
			// An unknown field name gives null and the next line throws; GameDataManager.gameInfo
			// must already hold a run.
			FieldInfo field = typeof(GameInfo).GetField(parts[0]);
			// The invariant culture makes "0.5" parse as 0.5 for the float bosslife on any
			// machine.
			field.SetValue(GameDataManager.gameInfo, Convert.ChangeType(parts[1], field.FieldType, CultureInfo.InvariantCulture));
		}
		else if (clicked)
		{
			// SendMessage calls OnClick on each component of the object; UIEventListener passes it
			// on only while the UIButton is enabled.
			clicked.SendMessage("OnClick");
		}
		else
		{
			Console.WriteLine("no active GameObject " + step);
		}
	}

	/// <summary>
	/// Runs the frames of one step, then prints every active widget.
	/// </summary>
	public static void Play()
	{
		// A level load asked for during a frame takes effect at the end of that frame, so the
		// Loading scene's hop to the next scene completes well within these frames.
		for (int i = 0; i < framesPerStep; ++i)
		{
			Application.RunFrame();
		}
		Console.WriteLine("== " + Application.loadedLevelName);
		foreach (GameObject go in scene)
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			UIButton button = go.GetComponent<UIButton>();
			// UILabel and UISprite derive from UIWidget, so this keeps active labels, sprites,
			// windows, bars and buttons and skips plain containers such as mainButtons.
			if (!go.activeInHierarchy || (go.GetComponent<UIWidget>() == null && bar == null && button == null))
			{
				continue;
			}
			string shown = "  " + go.name;
			if (label != null)
			{
				shown += " \"" + label.text + "\"";
			}
			if (sprite != null && sprite.spriteName != null)
			{
				shown += " sprite=" + sprite.spriteName;
			}
			if (bar != null)
			{
				shown += " value=" + bar.value.ToString(CultureInfo.InvariantCulture);
			}
			if (button != null)
			{
				shown += button.isEnabled ? " enabled" : " disabled";
			}
			Console.WriteLine(shown);
		}
	}

	/// <summary>
	/// The parent is only set when one is given, because Transform.parent adds the transform to
	/// value.children and so can't take null.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent.transform;
		}
		scene.Add(go);
		return go;
	}

	/// <summary>
	/// AddComponent runs Awake before this returns, so Awake sees none of the fields that a builder
	/// sets afterwards; Start, which runs in the first frame, sees them all.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static GameObject Button(string name, GameObject parent)
	{
		return Add<UIButton>(name, parent).gameObject;
	}

	static void AddLabels(GameObject parent, params string[] names)
	{
		foreach (string name in names)
		{
			Add<UILabel>(name, parent);
		}
	}

	static void BuildPopWindows()
	{
		// PopWindowMgr.instance is set by its Awake as soon as the manager is added.
		PopWindowMgr mgr = Add<PopWindowMgr>("PopWindowMgr", null);
		mgr.rewardUI = Window("rewardUI");
		mgr.packageUI = Window("packageUI");
		mgr.setMusicUI = Window("setMusicUI");
		mgr.chestUI = Window("chestUI");
		mgr.guidanceUI2 = Window("guidanceUI2");
		mgr.qianhuatishiUI = Window("qianhuatishiUI");
	}

	static GameObject Window(string name)
	{
		// Each window is a root UIWidget that starts hidden; Play lists it once a Show method
		// activates it.
		GameObject wnd = Add<UIWidget>(name, null).gameObject;
		wnd.SetActive(false);
		return wnd;
	}

	static GameObject BuildHeroCard()
	{
		GameObject heroView = Add<UISprite>("heroView", null).gameObject;
		// The labels are children of heroView, so they hide and show with it.
		AddLabels(heroView, "NameLabel", "LevelLabel", "LifeLabel", "ScoreAddLabel", "AttackLabel", "MoneyAddLabel");
		return heroView;
	}

	static void BuildGameStart()
	{
		GameStartUI ui = Add<GameStartUI>("GameStartUI", null);
		BuildPopWindows();
		ui.heroView = BuildHeroCard();
		AddLabels(ui.heroView, "FightValueLabel");
		ui.mainButtons = Make("mainButtons", null);
		ui.heroBtn = Button("heroBtn", ui.mainButtons);
		ui.packageBtn = Button("packageBtn", ui.mainButtons);
		ui.setBtn = Button("setBtn", ui.mainButtons);
		ui.BoxBtn = Button("BoxBtn", ui.mainButtons);
		ui.taskTargetPanel = Make("taskTargetPanel", null);
		ui.taskBtn = Button("taskBtn", ui.taskTargetPanel);
		Add<UILabel>("taskBtnLabel", ui.taskBtn).text = "Task";
		ui.targetBtn = Button("targetBtn", ui.taskTargetPanel);
		Add<UILabel>("targetBtnLabel", ui.targetBtn).text = "Target";
		TaskPanel taskPanel = Add<TaskPanel>("taskPanel", ui.taskTargetPanel);
		// One label per score grade, named from taskLabel0 onward, so the array matches the
		// indexes that TaskPanel loops over.
		taskPanel.taskLabels = new UILabel[Global.scoreGrades.Length];
		for (int i = 0; i < taskPanel.taskLabels.Length; ++i)
		{
			taskPanel.taskLabels[i] = Add<UILabel>("taskLabel" + i, taskPanel.gameObject);
		}
		ui.taskPanel = taskPanel.gameObject;
		TargetPanel targetPanel = Add<TargetPanel>("targetPanel", ui.taskTargetPanel);
		targetPanel.targetLabel = Add<UILabel>("targetLabel", targetPanel.gameObject);
		targetPanel.targetFlag = Add<UISprite>("targetFlag", targetPanel.gameObject);
		ui.targetPanel = targetPanel.gameObject;
		ui.startBtn = Button("startBtn", null);
		ui.startBtn.AddComponent<UISprite>();
		// backBtn is also the name of the result screen's back button; only one scene exists at a
		// time, so a step finds this one here.
		ui.backBtn = Button("backBtn", null);
		ui.fightBtn = Button("fightBtn", null);
		ui.fightBtn.AddComponent<UISprite>();
		ui.buyBufferPanel = Make("buyBufferPanel", null);
		ui.buy = Add<UISprite>("buy", ui.buyBufferPanel).gameObject;
		ui.buylable = Add<UILabel>("buylable", ui.buy).gameObject;
		ui.buyicon = Add<UISprite>("buyicon", ui.buy).gameObject;
	}

	static void BuildLoading()
	{
		Add<Loading>("Loading", null);
	}

	static void BuildGame()
	{
		Add<GameControll>("GameControll", null);
		GameInfoBar infoBar = Add<GameInfoBar>("GameInfoBar", null);
		infoBar.heroHead = Add<UISprite>("heroHead", infoBar.gameObject).gameObject;
		Add<UIProgressBar>("hp_bar", infoBar.gameObject);
		Add<UIProgressBar>("boss_bar", infoBar.gameObject);
		Add<UIProgressBar>("xp_bar", infoBar.gameObject);
		AddLabels(infoBar.gameObject, "score_text", "hscore_text", "xp_text");
		PauseWindow pause = Add<PauseWindow>("PauseWindow", null);
		pause.continueBtn = Button("continueBtn", pause.gameObject);
		// Steps click the GameObject names pauseBackBtn and giveUpBtn, not the field names.
		pause.backBtn = Button("pauseBackBtn", pause.gameObject);
		pause.a = Make("a", pause.gameObject);
		RebornWindow reborn = Add<RebornWindow>("RebornWindow", null);
		reborn.Fhlabel = Add<UILabel>("Fhlabel", reborn.gameObject);
		reborn.Fhlabel.text = "free";
		reborn.rebornBtn = Button("rebornBtn", reborn.gameObject);
		reborn.backBtn = Button("giveUpBtn", reborn.gameObject);
	}

	static void BuildGameResult()
	{
		GameResultUI ui = Add<GameResultUI>("GameResultUI", null);
		BuildPopWindows();
		ui.heroView = BuildHeroCard();
		AddLabels(null, "GetScoreLabel", "GetMoneyLabel", "HighScoreLabel");
		Add<UISprite>("HighScoreFlag", null);
		ui.gradeFlag = Add<UISprite>("gradeFlag", null);
		ui.itemLabel = Add<UILabel>("itemLabel", null);
		ui.backBtn = Button("backBtn", null);
		ui.upgradeBtn = Button("upgradeBtn", null);
		ui.upgradeBtn.AddComponent<UISprite>();
		ui.upgradelabel = Add<UILabel>("upgradelabel", ui.upgradeBtn);
		ui.shareBtn = Button("shareBtn", null);
		ui.getItemBtn = Button("getItemBtn", null);
		ui.boxSprite = Add<UISprite>("boxSprite", ui.getItemBtn);
		// Boxes are made up to the longest item list among grades 1 to 3, so the items of any
		// grade fit: if the lists held 1, 2 and 1 items, materialBox0 and materialBox1 would be
		// made. Each grade needs a rule, or GetData throws.
		for (int grade = 1; grade <= Global.scoreGrades.Length; ++grade)
		{
			while (ui.materialBoxs.Count < ItemRulesData.GetData(grade).Count)
			{
				int i = ui.materialBoxs.Count;
				MaterialBox box = Add<MaterialBox>("materialBox" + i, null);
				box.nameLabel = Add<UILabel>("boxName" + i, box.gameObject);
				box.icon = Add<UISprite>("boxIcon" + i, box.gameObject);
				box.numberLabel = Add<UILabel>("boxNumber" + i, box.gameObject);
				ui.materialBoxs.Add(box);
			}
		}
	}

	static void BuildHero()
	{
		HeroAttribPanel panel = Add<HeroAttribPanel>("HeroAttribPanel", null);
		panel.heroName = Add<UILabel>("heroName", panel.gameObject);
		panel.heroLevel = Add<UILabel>("heroLevel", panel.gameObject);
		panel.heroLife = Add<UILabel>("heroLife", panel.gameObject);
		panel.heroAddScore = Add<UILabel>("heroAddScore", panel.gameObject);
		panel.heroDamage = Add<UILabel>("heroDamage", panel.gameObject);
		panel.heroAddMoney = Add<UILabel>("heroAddMoney", panel.gameObject);
		panel.heroXpSkill = Add<UILabel>("heroXpSkill", panel.gameObject);
		// The panel is filled here, at build time, rather than in a frame.
		GameSaveData save = GameDataManager.getSaveData();
		// heroId is CurHero + 1, while the level is read at index CurHero, so index 1 is hero 2.
		panel.SetHeroInfo(save.heroId, save.GetHeroLevel(save.CurHero));
	}
}
