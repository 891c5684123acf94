/*
 * Shows a chosen hero's name, XP skill, level and stats at a given level. The caller supplies the
 * hero id and level through SetHeroInfo, and Awake makes sure the config tables are loaded before
 * that call.
 */
using UnityEngine;
using System;


public class HeroAttribPanel : MonoBehaviour 
{

	public UILabel heroName;
	public UILabel heroLevel;		
	public UILabel heroLife;
	public UILabel heroAddScore;	
	public UILabel heroDamage;
	public UILabel heroAddMoney;
	public UILabel heroXpSkill;
	
	// Use this for initialization
	void  Awake()
	{
		ConfigManager.InitAllData();
		GameDataManager.Init();
	}
	
	// Use this for initialization
	void Start()
	{
		
	}


	public void SetHeroInfo(UInt32 heroId, UInt32 curLevel)
	{
		
		HeroTypeData curHero = HeroTypeData.GetData(heroId);
		// An unknown hero id leaves every label unchanged.
		if(curHero == null)
		{
			return;
		}
		
		
		heroName.text = GlobalString.nameLabel + curHero.name;
		heroXpSkill.text = GlobalString.xpskillLabel + curHero.xpSkill;

		heroLevel.text = GlobalString.levelLabel + curLevel.ToString();
		
		
		HeroLevelData heroLevelData = HeroLevelData.GetData(heroId, curLevel);				
		
		
		// Missing level data leaves the name, skill and level updated but the four stat labels
		// keep their old text.
		if(heroLevelData == null)
		{
			return;
		}
		
		
		heroLife.text =  GlobalString.lifeLabel + heroLevelData.life.ToString();
		heroAddScore.text = GlobalString.scoreaddLabel + heroLevelData.addScore.ToString() + "%";
		heroDamage.text = GlobalString.attackLabel + (heroLevelData.damage * 64).ToString();		
		heroAddMoney.text = GlobalString.moneyaddLabel + heroLevelData.addMoney.ToString() + "%";	
		
	}

	
}
