/*
 * Drives scenes through Program.Main, Step and Play as the console host does, then reads labels,
 * sprites, bars and buttons by name from Program.scene to check each screen against the save and
 * the run. The constructor gives each test an empty save folder and resets the shared statics that
 * these tests depend on, which is why the assembly attribute runs the tests one at a time.
 * StartRun and UseHero set up a run or a hero directly, without the menus; UseHero also writes the
 * save.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scenes as the host of example/ builds them, with its save in a new folder.
/// </summary>
public class ScreenTests
{
	public ScreenTests()
	{
		// A new, empty folder has no save.xml, so Init starts from a new GameSaveData with 5
		// stamina and both heroes at grade and level 1.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		GameDataManager.gameInfo = null;
		GameDataManager.Freenum = 0;
		GameDataManager.Rebornnum = 0;
		// The countdown test sums CountdownNum, StartUItime and Time.time, so all three start from
		// known values.
		Global.CountdownNum = Global.CountNum;
		Time.time = 0;
		Global.StartUItime = 0;
		Time.timeScale = 1;
		// Only the first test's call reads GameData.xml; the later calls return at once.
		ConfigManager.InitAllData();
		GameDataManager.Init();
	}

	static GameSaveData Save()
	{
		return GameDataManager.getSaveData();
	}

	/// <summary>
	/// Searches the current scene, hidden objects included, unlike GameObject.Find; a missing name
	/// gives null, so the helpers below throw.
	/// </summary>
	static GameObject Get(string name)
	{
		return Program.scene.Find(go => go.name == name);
	}

	static string Text(string name)
	{
		return Get(name).GetComponent<UILabel>().text;
	}

	static string Sprite(string name)
	{
		return Get(name).GetComponent<UISprite>().spriteName;
	}

	static bool Shown(string name)
	{
		return Get(name).activeInHierarchy;
	}

	static void Click(string name)
	{
		Program.Step(name);
		Program.Play();
	}

	static void StartRun(int score, int money)
	{
		// Makes a run directly, with maxlife 100 and life 0, and takes no stamina, unlike
		// StartOnceGame.
		GameDataManager.gameInfo = new GameInfo();
		GameDataManager.gameInfo.maxlife = 100;
		GameDataManager.gameInfo.score = score;
		GameDataManager.gameInfo.money = money;
	}

	static void UseHero(int index, UInt32 grade, UInt32 level)
	{
		Save().CurHero = index;
		Save().heroGrades[index] = grade;
		Save().heroLevels[index] = level;
		GameDataManager.SaveData();
	}

	[Fact]
	public void StartMenuShowsTheCurrentHeroCard()
	{
		UseHero(1, 2, 2);
		Program.Main(new string[] { "GameStart" });
		// Hero index 1 is hero id 2, and grade 2 picks its second look.
		Assert.Equal("archer_2", Sprite("heroView"));
		Assert.Equal(new string[] { "Archer", "Lv 2", "140", "Life: 100", "Score +12%", "Attack: 256", "Coins +5%" },
			new string[] { Text("NameLabel"), Text("LevelLabel"), Text("FightValueLabel"), Text("LifeLabel"), Text("ScoreAddLabel"), Text("AttackLabel"), Text("MoneyAddLabel") });
	}

	[Fact]
	public void TaskAndTargetTabsShowTheirPanels()
	{
		// A high score of 1000 equals the first grade without passing it, so the target stays 1000
		// with the flag grade_c, and task 0 is not marked done.
		Save().HighScore = 1000;
		GameDataManager.SaveData();
		Program.Main(new string[] { "GameStart", "targetBtn" });
		Assert.False(Shown("taskPanel"));
		Assert.Equal(Color.gray, Get("taskBtnLabel").GetComponent<UILabel>().color);
		Assert.Equal("1000", Text("targetLabel"));
		Assert.Equal("grade_c", Sprite("targetFlag"));
		Click("taskBtn");
		Assert.False(Shown("targetPanel"));
		Assert.Equal(Color.white, Get("taskBtnLabel").GetComponent<UILabel>().color);
		Assert.Equal("1000", Text("taskLabel0"));
	}

	[Fact]
	public void DailyRewardPopsUpOnceADay()
	{
		Program.Main(new string[] { "GameStart" });
		Assert.True(Shown("rewardUI"));
		Assert.Equal(3, GameDataManager.Freenum);
		GameDataManager.Freenum = 0;
		// The first start stamped today into the save, so a second start on the same day shows no
		// reward and leaves Freenum at 0.
		Program.Main(new string[] { "GameStart" });
		Assert.False(Shown("rewardUI"));
		Assert.Equal(0, GameDataManager.Freenum);
	}

	[Fact]
	public void StartIsDisabledWithoutStamina()
	{
		Program.Main(new string[] { "GameStart" });
		Save().ActTime = 0;
		Application.RunFrame();
		Assert.False(Get("startBtn").GetComponent<UIButton>().isEnabled);
		Click("startBtn");
		Assert.False(Shown("fightBtn"));
		Save().ActTime = 1;
		Application.RunFrame();
		Assert.True(Get("startBtn").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void StartOpensThePreFightPanelAndBackReturns()
	{
		Program.Main(new string[] { "GameStart", "startBtn" });
		Assert.False(Shown("mainButtons") || Shown("taskTargetPanel") || Shown("startBtn") || Shown("rewardUI"));
		Assert.True(Shown("buyBufferPanel") && Shown("fightBtn") && Shown("backBtn") && Shown("guidanceUI2"));
		Assert.Equal(21, Get("buy").GetComponent<UISprite>().depth);
		Assert.Equal(22, Get("buylable").GetComponent<UILabel>().depth);
		// Set before going back, to check that the panels refresh: 2000 passes 1000 but not 5000,
		// which gives "1000 done" and a target of 5000.
		Save().HighScore = 2000;
		Click("backBtn");
		Assert.True(Shown("mainButtons") && Shown("startBtn"));
		Assert.False(Shown("buyBufferPanel") || Shown("backBtn"));
		Assert.Equal("1000 done", Text("taskLabel0"));
		Assert.Equal("5000", Text("targetLabel"));
	}

	[Fact]
	public void FightTakesOneStaminaAndLoadsTheGame()
	{
		Program.Main(new string[] { "GameStart", "startBtn", "fightBtn" });
		Assert.Equal(Global.game_scene, Application.loadedLevelName);
		Assert.Equal(4, Save().ActTime);
		Assert.Equal(1f, Get("hp_bar").GetComponent<UIProgressBar>().value);
	}

	[Fact]
	public void StartOnceGameNeedsStaminaAndStartsAtTheHeroLife()
	{
		// Hero id 2 at level 3 starts the run with the 120 life of its config row.
		UseHero(1, 1, 3);
		Assert.True(GameDataManager.StartOnceGame());
		Assert.Equal(120, GameDataManager.gameInfo.life);
		Assert.Equal(120, GameDataManager.gameInfo.maxlife);
		GameDataManager.gameInfo = null;
		Save().ActTime = 0;
		// Without stamina nothing changes: no run is made and ActTime stays 0.
		Assert.False(GameDataManager.StartOnceGame());
		Assert.Null(GameDataManager.gameInfo);
		Assert.Equal(0, Save().ActTime);
	}

	[Fact]
	public void MenuButtonsOpenTheirWindowsAndHeroScene()
	{
		Program.Main(new string[] { "GameStart", "packageBtn" });
		Assert.True(Shown("packageUI"));
		Assert.False(Shown("rewardUI"));
		Click("setBtn");
		Assert.True(Shown("setMusicUI"));
		Assert.False(Shown("packageUI"));
		Click("BoxBtn");
		Assert.True(Shown("chestUI"));
		Click("heroBtn");
		Assert.Equal(Global.hero_scene, Application.loadedLevelName);
	}

	[Fact]
	public void StaminaCountdownGoesOnAcrossScenesAndRestarts()
	{
		Global.CountdownNum = 100;
		Global.StartUItime -= 40;
		Program.Main(new string[] { "GameStart" });
		// 40 seconds away, one tick on Start, then one a second for the 31.25 seconds played.
		Assert.Equal(100 - 40 - 1 - 31, Global.CountdownNum);
		Get("GameStartUI").GetComponent<GameStartUI>().CountZero();
		Assert.Equal(Global.CountNum - 1, Global.CountdownNum);
		// Only the 31 seconds in the Hero scene are taken off on the way back.
		Click("heroBtn");
		Program.Main(new string[] { "GameStart" });
		// 299 after CountZero, less 31 in the Hero scene, 1 on Start and 31 played, leaves 236.
		Assert.Equal(Global.CountNum - 1 - 31 - 1 - 31, Global.CountdownNum);
	}

	[Fact]
	public void StatusBarShowsTheRun()
	{
		Save().HighScore = 900;
		GameDataManager.SaveData();
		StartRun(0, 0);
		Program.Main(new string[] { "Game", "life=25", "bosslife=0.5", "xpValue=250", "score=777" });
		// A life of 25 against maxlife 100 fills the bar to 0.25.
		Assert.Equal(0.25f, Get("hp_bar").GetComponent<UIProgressBar>().value);
		Assert.Equal(0.5f, Get("boss_bar").GetComponent<UIProgressBar>().value);
		// An xpValue of 250 against xpFullValue 100 keeps the bar at 2.5, since the progress bar
		// here does not clamp, and xp_text shows 2.
		Assert.Equal(2.5f, Get("xp_bar").GetComponent<UIProgressBar>().value);
		Assert.Equal(new string[] { "2", "777", "900" }, new string[] { Text("xp_text"), Text("score_text"), Text("hscore_text") });
		// The new save's hero index 0 is hero id 1, whose head this is.
		Assert.Equal("head_swordsman", Sprite("heroHead"));
	}

	[Fact]
	public void PauseContinuesOrSavesAndGoesBack()
	{
		StartRun(0, 0);
		Program.Main(new string[] { "Game" });
		// timeScale 0 stands for the pause; continueBtn must set it back to 1.
		Time.timeScale = 0;
		Click("continueBtn");
		Assert.False(Shown("PauseWindow"));
		Assert.Equal(1, Time.timeScale);
		Get("PauseWindow").SetActive(true);
		Save().money = 55;
		Click("pauseBackBtn");
		Assert.Equal(Global.game_start, Application.loadedLevelName);
		Assert.Equal(55, Save().money);
	}

	[Fact]
	public void ReviveUsesAFreeReviveAndShowsTheNextPrice()
	{
		// The one free revive is used first; with Rebornnum still 0, the next price shown is
		// reborn_gold.
		GameDataManager.Freenum = 1;
		StartRun(0, 0);
		Program.Main(new string[] { "Game", "rebornBtn" });
		Assert.Equal(100, GameDataManager.gameInfo.life);
		Assert.Equal(0, GameDataManager.Freenum);
		Assert.False(Shown("RebornWindow"));
		Assert.Equal(Global.reborn_gold.ToString(), Text("Fhlabel"));
	}

	[Fact]
	public void PaidRevivesRiseInPriceAndNeedTheCoins()
	{
		// 1099 coins pay 100, 200 and 400, leaving 399. With Rebornnum at 3, the fourth revive
		// costs reborn_goldthree, which is 400, so it fails and life stays 0.
		Save().money = 1099;
		GameDataManager.SaveData();
		StartRun(0, 0);
		Program.Main(new string[] { "Game" });
		GameControll gameControll = Get("GameControll").GetComponent<GameControll>();
		foreach (int price in new int[] { Global.reborn_gold, Global.reborn_goldtwo, Global.reborn_goldthree })
		{
			int money = Save().money;
			Assert.True(gameControll.Reborn());
			Assert.Equal(money - price, Save().money);
		}
		GameDataManager.gameInfo.life = 0;
		Assert.False(gameControll.Reborn());
		Assert.Equal(0, GameDataManager.gameInfo.life);
		Assert.Equal(3, GameDataManager.Rebornnum);
		// Init rereads save.xml, so the 399 shows that each paid revive was saved.
		GameDataManager.Init();
		Assert.Equal(399, Save().money);
	}

	[Fact]
	public void GiveUpResetsRevivesSavesAndShowsTheResult()
	{
		// The two paid revives from before must be cleared by giving up.
		GameDataManager.Rebornnum = 2;
		StartRun(0, 0);
		Program.Main(new string[] { "Game" });
		Save().money = 77;
		Click("giveUpBtn");
		Assert.Equal(Global.game_result, Application.loadedLevelName);
		Assert.Equal(0, GameDataManager.Rebornnum);
		Assert.Equal(77, Save().money);
	}

	[Fact]
	public void ResultCountsUpWithTheBonusAndSavesANewBest()
	{
		Save().HighScore = 100;
		GameDataManager.SaveData();
		// UpdateGameScore adds the hero's bonus with integer division, which turns 12345 into
		// 12962 and 321 into 330; 12962 passes 10000 for grade_a and beats the high score of 100.
		StartRun(12345, 321);
		Program.Main(new string[] { "GameResult" });
		Assert.Equal(new string[] { "12962", "330", "12962" }, new string[] { Text("GetScoreLabel"), Text("GetMoneyLabel"), Text("HighScoreLabel") });
		Assert.Equal("grade_a", Sprite("gradeFlag"));
		Assert.True(Shown("HighScoreFlag"));
		GameDataManager.Init();
		Assert.Equal(12962, Save().HighScore);
		Assert.Equal(330, Save().money);
	}

	[Fact]
	public void GetItemAddsTheGradeItemsToTheSave()
	{
		// The bonus adds 47 here, as it does to 953 below, so 954 ends at 1001, just past 1000,
		// for grade 1 and grade_c.
		StartRun(954, 0);
		Program.Main(new string[] { "GameResult", "getItemBtn" });
		Assert.Equal("grade_c", Sprite("gradeFlag"));
		Assert.Equal(new string[] { "Iron", "icon_iron", "2" }, new string[] { Text("boxName0"), Sprite("boxIcon0"), Text("boxNumber0") });
		// Only the first box is filled for this grade, and getItemBtn hides once the items are
		// taken.
		Assert.False(Shown("materialBox1") || Shown("getItemBtn"));
		GameDataManager.Init();
		// A new save has no items, so AddItemCount adds an entry for id 1 with a count of 2.
		Assert.Equal(2, Save().items.Find(item => item.id == 1).count);
	}

	[Fact]
	public void ScoreOnAGradeBoundEarnsNoGradeAndNoBest()
	{
		Save().HighScore = 5000;
		GameDataManager.SaveData();
		// 953 plus its bonus of 47 is exactly 1000, which is not above the first grade, so the run
		// earns no grade and no item, and 1000 does not beat 5000.
		StartRun(953, 0);
		Program.Main(new string[] { "GameResult" });
		Assert.Equal("1000", Text("GetScoreLabel"));
		Assert.Equal("grade_none", Sprite("gradeFlag"));
		Assert.Equal(GlobalString.noItemAward, Text("itemLabel"));
		Assert.False(Shown("getItemBtn") || Shown("HighScoreFlag"));
		Assert.Equal("5000", Text("HighScoreLabel"));
	}

	[Fact]
	public void ResultShowsTheHeroOfCurHero()
	{
		// The result card reads grade and level at index CurHero: index 1 is hero 2, at grade 2
		// and level 3.
		UseHero(1, 2, 3);
		StartRun(0, 0);
		Program.Main(new string[] { "GameResult" });
		Assert.Equal("archer_2", Sprite("heroView"));
		Assert.Equal(new string[] { "Archer", "Lv 3", "Life: 120", "Score +15%", "Attack: 320", "Coins +8%" },
			new string[] { Text("NameLabel"), Text("LevelLabel"), Text("LifeLabel"), Text("ScoreAddLabel"), Text("AttackLabel"), Text("MoneyAddLabel") });
	}

	[Fact]
	public void ResultButtonsGoBackOrToUpgrade()
	{
		StartRun(0, 0);
		Program.Main(new string[] { "GameResult", "upgradeBtn" });
		Assert.Equal(Global.hero_scene, Application.loadedLevelName);
		Program.Main(new string[] { "GameResult" });
		Assert.True(Shown("qianhuatishiUI"));
		Assert.Equal(20, Get("upgradeBtn").GetComponent<UISprite>().depth);
		Assert.Equal(21, Get("upgradelabel").GetComponent<UILabel>().depth);
		Click("backBtn");
		// backBtn goes through the Loading scene, whose Start loads load_scene; both loads finish
		// within the step's frames.
		Assert.Equal(Global.game_start, Loading.load_scene);
		Assert.Equal(Global.game_start, Application.loadedLevelName);
	}

	[Fact]
	public void HeroSceneShowsTheCurrentHero()
	{
		UseHero(1, 1, 2);
		Program.Main(new string[] { "Hero" });
		Assert.Equal(new string[] { "Name: Archer", "Skill: Arrow Rain", "Level: 2", "Life: 100", "Score +12%", "Attack: 256", "Coins +5%" },
			new string[] { Text("heroName"), Text("heroXpSkill"), Text("heroLevel"), Text("heroLife"), Text("heroAddScore"), Text("heroDamage"), Text("heroAddMoney") });
	}

	[Fact]
	public void HeroInfoKeepsLabelsForAnUnknownHeroOrLevel()
	{
		Program.Main(new string[] { "Hero" });
		HeroAttribPanel panel = Get("HeroAttribPanel").GetComponent<HeroAttribPanel>();
		// Hero id 99 has no row, so the labels keep the Swordsman of the save's hero, id 1.
		panel.SetHeroInfo(99, 1);
		Assert.Equal("Name: Swordsman", Text("heroName"));
		// Hero 2 has no level 9 row, so the name and level labels change but life keeps the
		// earlier 100.
		panel.SetHeroInfo(2, 9);
		Assert.Equal(new string[] { "Name: Archer", "Level: 9", "Life: 100" }, new string[] { Text("heroName"), Text("heroLevel"), Text("heroLife") });
	}
}
