/*
 * Shows the in-game HUD. Awake loads config and save data. Start looks up the bars and labels by
 * scene object name and sets the high score and hero head icon once. Update then copies the live
 * values in GameDataManager.gameInfo into the widgets every frame.
 */
using UnityEngine;
using System;

public class GameInfoBar : MonoBehaviour 
{

	UILabel score_text;
	UILabel hscore_text;
	UILabel xp_text;
	UIProgressBar hp_bar;
	UIProgressBar boss_bar;
	UIProgressBar xp_bar;


	public GameObject heroHead;
	UISprite headSprite;



	// Use this for initialization
	void  Awake()
	{
			
		ConfigManager.InitAllData();
		GameDataManager.Init();
		

	}

	// Use this for initialization
	void Start()
	{
		// Each widget must exist and be active under exactly this name when Start runs.
		hp_bar = GameObject.Find("hp_bar").GetComponent<UIProgressBar>();
		boss_bar = GameObject.Find ("boss_bar").GetComponent<UIProgressBar> ();
		xp_bar = GameObject.Find("xp_bar").GetComponent<UIProgressBar>();
		score_text = GameObject.Find("score_text").GetComponent<UILabel>();
		hscore_text = GameObject.Find("hscore_text").GetComponent<UILabel>();
		xp_text = GameObject.Find("xp_text").GetComponent<UILabel>();		
		hscore_text.text = GameDataManager.getSaveData().HighScore.ToString();
		
		headSprite = heroHead.GetComponent<UISprite>();
		UpdateHeadIcon();
	}

	void UpdateHeadIcon()
	{		
		UInt32 curHeroId = GameDataManager.getSaveData().heroId;
		HeroTypeData heroTypeData = HeroTypeData.GetData(curHeroId);		
		headSprite.spriteName = heroTypeData.heroHead;
	}


	// Update is called once per frame
	void Update ()
	{		
		// The float cast forces a fractional quotient, e.g. life 30 of maxlife 120 fills the bar
		// to 0.25.
		hp_bar.value = (float)GameDataManager.gameInfo.life / GameDataManager.gameInfo.maxlife;
		// bosslife is used unscaled, so it must already be a fraction from 0 to 1.
		boss_bar.value = GameDataManager.gameInfo.bosslife;
		xp_bar.value = (float)GameDataManager.gameInfo.xpValue / Global.xpFullValue;		
		xp_text.text = (GameDataManager.gameInfo.xpValue / Global.xpFullValue).ToString();
		score_text.text = GameDataManager.gameInfo.score.ToString();		
	}
}
