/*
 * Runs the end-of-game results screen. Awake makes sure a GameInfo exists and finalises its score
 * before Start runs. Start fills in the hero panel, wires the buttons and saves the result, which
 * also decides whether the new-high-score flag will be shown. Update then counts the shown score
 * up to the real score, then the money, and finally reveals the grade flag and the reward button.
 * Clicking that button credits the reward items to the save data and saves once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class GameResultUI : MonoBehaviour 
{
	public GameObject backBtn;
	public GameObject upgradeBtn;
	public GameObject shareBtn;

	public UISprite gradeFlag;

	public GameObject getItemBtn;
	public UISprite boxSprite;
	public UILabel itemLabel;
	public UILabel upgradelabel;

	public List<MaterialBox> materialBoxs = new List<MaterialBox>();

	public GameObject heroView;
	UISprite heroSprite;
	UILabel heroName;
	UILabel heroLevel;
	UILabel heroFight;
	UILabel heroLife;
	UILabel heroAddScore;
	UILabel heroDamage;
	UILabel heroAddMoney;

	UILabel getScoreLabel;
	UILabel getMoneyLabel;
	UILabel highScoreLabel;
	GameObject highScoreFlag;

	/// <summary>
	/// These flags step the count-up animation through score, then money, then the final reveal;
	/// bShowEnd stops all further work.
	/// </summary>
	bool bShowScoreEnd = false;
	bool bShowMoneyEnd = false;
	bool bFlashHighScore = false;
	bool bShowEnd = false;
	
	int showScore = 0;
	int showMoney = 0;
	public int updateSpeed = 4;
	/// <summary>
	/// modValue and addValue are shared by the score and money counters and are reset between them.
	/// </summary>
	private int modValue = 10;
	private int addValue = 1;

	private int scoreGrade = 0;


	void  Awake()
	{
		
		ConfigManager.InitAllData();
		GameDataManager.Init();
		UpdateGameInfo();
		

	}



	void UpdateGameInfo()
	{
		// Creates an empty GameInfo when this scene is entered without a game having been played,
		// so the calls below and Update have data to read.
		if(GameDataManager.gameInfo == null)
		{
			GameDataManager.gameInfo = new GameInfo();
		}

		GameDataManager.UpdateGameScore();

	}




	// Use this for initialization
	void  Start()
	{

		heroSprite = heroView.GetComponent<UISprite>();
		UpdateHeroView();				

		InitHeroInfo();

		InitBtns();

		InitGameResult();

		if (!GameDataManager.getSaveData ().firstone) {
						PopWindowMgr.instance.ShowqianhuatishiUI ();
				}


	}



	void InitGameResult()
	{
		getScoreLabel = GameObject.Find("GetScoreLabel").GetComponent<UILabel>();
		getMoneyLabel = GameObject.Find("GetMoneyLabel").GetComponent<UILabel>();		
		highScoreLabel = GameObject.Find("HighScoreLabel").GetComponent<UILabel>();		
		highScoreFlag = GameObject.Find("HighScoreFlag");
		highScoreFlag.SetActive(false);
		// The return value is kept so the high-score flag can be shown only after the count-up
		// ends; the label at the end reads HighScore after this save.
		bFlashHighScore = GameDataManager.SaveGameResult();
		gradeFlag.gameObject.SetActive(false);
		getItemBtn.SetActive(false);

		itemLabel.text = string.Empty;
		foreach(MaterialBox mb in materialBoxs)
		{
			mb.gameObject.SetActive(false);
		}


	}


	void ShowHighScoreFlag()
	{
		highScoreFlag.SetActive(true);
		TweenScale.Begin(highScoreFlag, 0.4f, new Vector3(1.0f, 1.0f, 1.0f));		
	}
	

	// Update is called once per frame
	void  Update()
	{

		UpdateGameResult();


		if(!GameDataManager.getSaveData().firstone){
			upgradeBtn.GetComponent<UISprite>().depth = 20;
			upgradelabel.depth = 21;
		}
	}

	
	/// <summary>
	/// Counts upward one digit position at a time, from the lowest. For score 347 it adds 1 up to
	/// 7, then 10 up to 47, then 100 up to 347. A tick in which the current digit already matches
	/// only widens the step and leaves showScore as it is.
	/// </summary>
	void UpdateShowScore()
	{
		if( (showScore % modValue) == (GameDataManager.gameInfo.score % modValue) )
		{
			UpdateTickValue();
		}
		else
		{
			showScore += addValue;
		}
	}



	void UpdateTickValue()
	{
		modValue *= 10;
		addValue *= 10;
	}


	void ResetTickValue()
	{
		modValue = 10;
		addValue = 1;
	}
	

	/// <summary>
	/// Same digit-by-digit count as UpdateShowScore, applied to money.
	/// </summary>
	void UpdateShowMoney()
	{
		if( (showMoney % modValue) == (GameDataManager.gameInfo.money % modValue) )
		{
			UpdateTickValue();
		}
		else
		{
			showMoney += addValue;
		}
	}


	void UpdateGameResult()
	{
		if(bShowEnd)
		{
			return;
		}

		if(GameDataManager.gameInfo == null)
		{
			return;
		}


		// Advances the animation only on every updateSpeed-th frame; a larger updateSpeed slows
		// the count.
		if( (Time.frameCount % updateSpeed) != 0)
		{
			return;
		}

		if(!bShowScoreEnd)
		{
			// Equality is checked before stepping, so a score of 0 finishes at once and the next
			// tick moves on to money.
			if(showScore == GameDataManager.gameInfo.score)
			{
				bShowScoreEnd = true;
				// The tick values are reset here so the money count starts again from steps of 1.
				ResetTickValue();
			}
			else
			{
				UpdateShowScore();
				getScoreLabel.text = showScore.ToString();
			}
		}
		else if(!bShowMoneyEnd)
		{
			if(showMoney == GameDataManager.gameInfo.money)
			{
				bShowMoneyEnd = true;
			}
			else
			{
				UpdateShowMoney();
				getMoneyLabel.text = showMoney.ToString();
			}
		}
		else
		{
			UpdateGetItems();

			if(bFlashHighScore)
			{
				bFlashHighScore = false;
				ShowHighScoreFlag();
			}


			highScoreLabel.text = GameDataManager.getSaveData().HighScore.ToString();

			bShowEnd = true;
		}


	}
	
	/// <summary>
	/// scoreGrade becomes one more than the index of the last threshold the score strictly exceeds.
	/// With thresholds {1000, 5000}, a score of 3000 gives grade 1 and a score of 1000 gives grade
	/// 0. scoreGradeFlags therefore needs one more entry than scoreGrades.
	/// </summary>
	void UpdateGetItems()
	{						

		for(int i = 0; i < Global.scoreGrades.Length; ++i)
		{
			if(GameDataManager.gameInfo.score > Global.scoreGrades[i])
			{
				scoreGrade = i + 1;
			}
		}


		gradeFlag.gameObject.SetActive(true);
		gradeFlag.spriteName = Global.scoreGradeFlags[scoreGrade];
		

		// Only grade 1 and above offers the item reward button.
		if(scoreGrade > 0)
		{	
			getItemBtn.SetActive(true);
			itemLabel.text = string.Empty;
		}
		else
		{
			getItemBtn.SetActive(false);
			itemLabel.text = GlobalString.noItemAward;
		}

	}

	
	void  InitBtns()
	{		
		if(backBtn)
		{
			UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		}
				
		if(upgradeBtn)
		{
			UIEventListener.Get(upgradeBtn).onClick = OnUpgradeBtnClick;
		}

		if(shareBtn)
		{
			UIEventListener.Get(shareBtn).onClick = OnShareBtnClick;
		}

		if(getItemBtn)
		{
			UIEventListener.Get(getItemBtn).onClick = OnGetItemBtnClick;
		}
	}

	/// <summary>
	/// Each item of the grade's reward is shown in the matching MaterialBox, so materialBoxs needs
	/// at least as many entries as the reward has items. The button is hidden afterwards so the
	/// reward can be claimed only once.
	/// </summary>
	void OnGetItemBtnClick(GameObject btn)
	{
		
		List<ItemInfo> itemInfos = ItemRulesData.GetData (scoreGrade);
		int cnt = itemInfos.Count;
		
		for(int i = 0; i < cnt; ++i)
		{
			ItemInfo iteminfo = itemInfos[i];
			
			MaterialBox materBox = materialBoxs[i];
			
			
			materBox.gameObject.SetActive(true);
			GameDataManager.getSaveData().AddItemCount(iteminfo.id, iteminfo.count);
			
			materBox.nameLabel.text = ItemTypeData.GetData(iteminfo.id).name;
			materBox.icon.spriteName = ItemTypeData.GetData(iteminfo.id).icon;
			materBox.numberLabel.text = iteminfo.count.ToString();
			
		}
		// The item counts are saved once, after all of them have been added.
		GameDataManager.SaveData();		
		getItemBtn.SetActive(false);
	}
	
	
	void OnBackBtnClick(GameObject btn)
	{				
		// The target scene is set before the loading scene is loaded.
		Loading.load_scene = Global.game_start;
		Application.LoadLevel(Global.loading);
	}
	
	void OnUpgradeBtnClick(GameObject btn)
	{		
		Application.LoadLevel(Global.hero_scene);		
	}

	void OnShareBtnClick(GameObject btn)
	{
	} 


	void UpdateHeroView()
	{
		int curIndex = GameDataManager.getSaveData().CurHero;
		// The hero id is the zero-based CurHero index plus one.
		UInt32 curHeroId = (UInt32)(curIndex + 1);


		UInt32 curGrade = GameDataManager.getSaveData().GetHeroGrade(curIndex);

		HeroInfo hi = HeroTypeData.GetHeroInfo(curHeroId, curGrade);
		heroSprite.spriteName = hi.heroLook;		
	}


	void InitHeroInfo()
	{
		heroName = GameObject.Find("NameLabel").GetComponent<UILabel>();
		heroLevel = GameObject.Find("LevelLabel").GetComponent<UILabel>();		
		heroLife = GameObject.Find("LifeLabel").GetComponent<UILabel>();
		heroAddScore = GameObject.Find("ScoreAddLabel").GetComponent<UILabel>();
		heroDamage = GameObject.Find("AttackLabel").GetComponent<UILabel>();
		heroAddMoney = GameObject.Find("MoneyAddLabel").GetComponent<UILabel>();

		UpdateHeroInfo();
	}
	
	

	void UpdateHeroInfo()
	{		
		int curIndex = GameDataManager.getSaveData().CurHero;
		UInt32 curHeroId = (UInt32)(curIndex + 1);
		HeroTypeData curHero = HeroTypeData.GetData(curHeroId);
		if(curHero == null)
		{
			return;
		}

		heroName.text = curHero.name;
		UInt32 curHeroLevel = GameDataManager.getSaveData().GetHeroLevel(curIndex);	
		heroLevel.text = "Lv " + curHeroLevel.ToString();

		HeroLevelData heroLevelData = HeroLevelData.GetData(curHeroId, curHeroLevel);		

		if(heroLevelData == null)
		{
			return;
		}
		
		
		heroLife.text = GlobalString.lifeLabel + heroLevelData.life.ToString();
		heroAddScore.text = GlobalString.scoreaddLabel + heroLevelData.addScore.ToString() + "%";
		// Damage is shown multiplied by 64.
		heroDamage.text = GlobalString.attackLabel +  (heroLevelData.damage * 64).ToString();
		heroAddMoney.text = GlobalString.moneyaddLabel + heroLevelData.addMoney.ToString() + "%";
		
	}
	

}
