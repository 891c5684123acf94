/*
 * Runs the main menu. In its default view the main buttons and the task and target panels are
 * visible. The start button switches to a pre-fight view showing the buy panel and the fight
 * button, and the back button switches back. Start fills in the current hero's look and stats and
 * checks the daily reward. It also resumes the shared countdown in Global, minus the whole seconds
 * spent in other scenes. Update keeps the start button's enabled state in step with ActTime and
 * sets the draw depths used by the guidance overlays.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class GameStartUI : MonoBehaviour 
{
	public GameObject mainButtons;
	public GameObject taskTargetPanel;
	public GameObject taskBtn;
	public GameObject targetBtn;
	public GameObject taskPanel;
	public GameObject targetPanel;
	
	public GameObject startBtn;	
	public GameObject heroBtn;	
	
	public GameObject packageBtn;
	public GameObject setBtn;

	public GameObject buy;
	public GameObject buylable;
	public GameObject buyicon;

	public GameObject buyBufferPanel;
	public GameObject backBtn;	
	public GameObject fightBtn;
    public GameObject BoxBtn;
	
	public GameObject heroView;
	
	UISprite heroSprite;
	
	UILabel heroName;
	UILabel heroLevel;
	UILabel heroFight;
	UILabel heroLife;
	UILabel heroAddScore;
	UILabel heroDamage;
	UILabel heroAddMoney;

	UISprite start;
	UISprite fight;
	
	void  Awake()
	{
	
		ConfigManager.InitAllData();		
		GameDataManager.Init();
		
		
	}
	
	// Use this for initialization
	void  Start()
	{
		heroSprite = heroView.GetComponent<UISprite>();
		InitFightView();				
		InitHeroInfo();
		
		InitTaskTarget();

		UpdateHeroView();				
		UpdateHeroInfo();
		
		CheckDayReward ();

		// StartUItime is stamped when leaving for the fight or hero scene, and Time.time keeps
		// running across scene loads. So a countdown of 60 left at second 100 and resumed at
		// second 130 drops to 30. The timer only restarts if time remains.
		Global.CountdownNum -= (int)Time.time - Global.StartUItime;
		if (Global.CountdownNum > 0) {
			StartCoroutine (CDtime ());
		}
		
	}
	
	void InitTaskTarget()
	{
		taskBtn.GetComponentInChildren<UILabel>().color = Color.white;
		targetBtn.GetComponentInChildren<UILabel>().color = Color.gray;
		taskPanel.SetActive(true);
		targetPanel.SetActive(false);
	}	

	void CheckDayReward()
	{
		// Compares today's date in the current culture's short format with the stored mark. Any
		// difference opens the reward popup and resets Freenum to 3; Freenum is the free-revive
		// count that RebornWindow checks.
		string timestr = System.DateTime.Now.Date.ToString ("d");
		if (!GameDataManager.getSaveData().getDayTimeMark.Equals(timestr)) {
			PopWindowMgr.instance.ShowRewardUI();
			GameDataManager.Freenum = 3;
		}
	}
	
	void  InitFightView()
	{											
		UIEventListener.Get(startBtn).onClick = OnStartBtnClick;
		
		// Start is disabled while ActTime is 0 or less; Update repeats this check every frame.
		if (GameDataManager.getSaveData ().ActTime <= 0) 
		{
			startBtn.GetComponent<UIButton>().isEnabled = false;
		}else
		{
			startBtn.GetComponent<UIButton>().isEnabled = true;
		}
		
		UIEventListener.Get(heroBtn).onClick = OnHeroBtnClick;
		
		UIEventListener.Get(fightBtn).onClick = OnFightBtnClick;
		UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		
		UIEventListener.Get(setBtn).onClick = OnSetBtnClick;
		UIEventListener.Get(packageBtn).onClick = OnPackageBtnClick;		
		
		UIEventListener.Get(taskBtn).onClick = OnTaskBtnClick;
		UIEventListener.Get(targetBtn).onClick = OnTargetBtnClick;

        //抽奖箱                 
        UIEventListener.Get(BoxBtn).onClick = OnBoxBtnClick;
		
		// Sets the default menu view: main buttons and task and target panels shown, buy panel and
		// fight button hidden.
		ShowCurUI(false);
		backBtn.SetActive(false);
		startBtn.SetActive(true);				
	}

    void OnBoxBtnClick(GameObject btn)
	{
		
		PopWindowMgr.instance.ShowChestUI();


	}
	
	void OnTaskBtnClick(GameObject btn)
	{
		taskBtn.GetComponentInChildren<UILabel>().color = Color.white;
		targetBtn.GetComponentInChildren<UILabel>().color = Color.gray;
		taskPanel.SetActive(true);
		targetPanel.SetActive(false);
	}
	void OnTargetBtnClick(GameObject btn)
	{
		taskBtn.GetComponentInChildren<UILabel>().color = Color.gray;
		targetBtn.GetComponentInChildren<UILabel>().color = Color.white;
		targetPanel.SetActive(true);
		taskPanel.SetActive(false);
	}
	
	
	void UpdateHeroView()
	{
		// Unlike the results screen, this uses the stored heroId, while the grade is read by the
		// CurHero index.
		UInt32 curHeroId = GameDataManager.getSaveData().heroId;
		
		
		UInt32 curGrade = GameDataManager.getSaveData().GetHeroGrade( GameDataManager.getSaveData().CurHero );
		
		HeroInfo hi = HeroTypeData.GetHeroInfo(curHeroId, curGrade);
		heroSprite.spriteName = hi.heroLook;		
	}	
	
	void InitHeroInfo()
	{		
		heroName = GameObject.Find("NameLabel").GetComponent<UILabel>();
		heroLevel = GameObject.Find("LevelLabel").GetComponent<UILabel>();	
		heroFight =	GameObject.Find("FightValueLabel").GetComponent<UILabel>();
		heroLife = GameObject.Find("LifeLabel").GetComponent<UILabel>();
		heroAddScore = GameObject.Find("ScoreAddLabel").GetComponent<UILabel>();
		heroDamage = GameObject.Find("AttackLabel").GetComponent<UILabel>();
		heroAddMoney = GameObject.Find("MoneyAddLabel").GetComponent<UILabel>();

		start = startBtn.GetComponent<UISprite> ();
		fight = fightBtn.GetComponent <UISprite> ();
	}
	
	
	public void UpdateHeroInfo()
	{	
		
		int curIndex = GameDataManager.getSaveData().CurHero;
		UInt32 curHeroId = GameDataManager.getSaveData ().heroId;
		HeroTypeData curHero = HeroTypeData.GetData(curHeroId);
		if(curHero == null)
		{
			return;
		}
		
		heroName.text = curHero.name;
		UInt32 curHeroLevel = GameDataManager.getSaveData().GetHeroLevel(curIndex);			
		heroLevel.text = "Lv " + curHeroLevel.ToString();
		
		HeroLevelData heroLevelData = HeroLevelData.GetData(curHeroId, curHeroLevel);		
		
		// When no level data exists, the name and level stay updated but the stat labels keep
		// their previous text.
		if(heroLevelData == null)
		{
			return;
		}
		
		heroFight.text = heroLevelData.fightValue.ToString();
		heroLife.text = GlobalString.lifeLabel + heroLevelData.life.ToString();
		heroAddScore.text = GlobalString.scoreaddLabel + heroLevelData.addScore.ToString() + "%";
		heroDamage.text = GlobalString.attackLabel +  (heroLevelData.damage * 64).ToString();
		heroAddMoney.text = GlobalString.moneyaddLabel + heroLevelData.addMoney.ToString() + "%";
		
	}

	// Update is called once per frame
	void  Update()
	{
		if (GameDataManager.getSaveData ().ActTime <= 0) 
		{
			startBtn.GetComponent<UIButton>().isEnabled = false;
		}else
		{
			startBtn.GetComponent<UIButton>().isEnabled = true;
		}
		
		
		// In NGUI a higher depth draws on top. While firstgame is set, the start and fight sprites
		// are raised to 21 so they draw over the guidance layer; otherwise they drop back to 11.
		if(GameDataManager.firstgame){
			start.depth = 21;
			fight.depth = 21;
		}else{
			start.depth = 11;
			fight.depth = 11;
		}
		
		// tishiyu is set to 1 when the start button is clicked before firstone is set. The buy
		// widgets are then raised, with the label and icon one step above their sprite.
		if(GameDataManager.tishiyu == 1)
		{
			buy.GetComponent<UISprite>().depth = 21;
			buylable.GetComponent<UILabel>().depth = 22;
			buyicon.GetComponent<UISprite>().depth = 22;
		}else{
			buy.GetComponent<UISprite>().depth = 8;
			buylable.GetComponent<UILabel>().depth = 9;
			buyicon.GetComponent<UISprite>().depth = 9;
		}
	}
	
	void OnStartBtnClick(GameObject button)
	{
		ShowCurUI(true);
		backBtn.SetActive(true);
		startBtn.SetActive(false);
		PopWindowMgr.instance.ClosePopWnd ();
		
		// Before firstone is set, this switches the highlight from start and fight to the buy
		// widgets and opens the second guidance popup.
		if(!GameDataManager.getSaveData().firstone){
			GameDataManager.tishiyu = 1;
			GameDataManager.firstgame = false;
			PopWindowMgr.instance.ShowGuidanceUI2();
		}
	}
	
	void OnBackBtnClick(GameObject button)
	{
		ShowCurUI(false);
		startBtn.SetActive(true);
		backBtn.SetActive(false);

		// Refreshes both panels, since they are shown again on returning to the main view.
		taskPanel.GetComponent<TaskPanel>().UpdateTaskItems();
		targetPanel.GetComponent<TargetPanel>().UpdatePanel();
	}
	
	
	void ShowCurUI(bool bStart)
	{
		mainButtons.SetActive(!bStart);
		taskTargetPanel.SetActive(!bStart);
		buyBufferPanel.SetActive(bStart);
		fightBtn.SetActive(bStart);
	}
	
	void OnFightBtnClick(GameObject button)
	{		
		// Stamps the leave time so Start can deduct the time spent in the game scene from the
		// countdown.
		Global.StartUItime = (int)Time.time;
			// The scene only changes when StartOnceGame reports success.
			if(GameDataManager.StartOnceGame())
			{
				GameDataManager.firstgame=false;
				Loading.load_scene = Global.game_scene;
				Application.LoadLevel(Global.loading);
				
			}
	}
	
	void OnPackageBtnClick(GameObject btn)
	{
		PopWindowMgr.instance.ShowPackageUI();
	}

	void OnSetBtnClick(GameObject button)
	{			
		PopWindowMgr.instance.ShowSetMusicUI();
	}
	
	void OnHeroBtnClick(GameObject button)
	{
		Global.StartUItime = (int)Time.time;
		Application.LoadLevel(Global.hero_scene);
	}
	
	/// <summary>
	/// Resets the countdown to its full length and starts a new ticking coroutine.
	/// </summary>
	public void CountZero() {
		Global.CountdownNum = Global.CountNum;
		StartCoroutine (CDtime ());
	}
	
	/// <summary>
	/// Takes one from the shared countdown each second until the count reaches zero.
	/// </summary>
	IEnumerator CDtime() {
		
		for (int i =Global.CountdownNum; i > 0; i--) {
			Global.CountdownNum--;
			yield return new WaitForSeconds(1);
		}			
		StopCoroutine (CDtime ());
	}
	
	



}
