using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The save, kept as XML in Application.persistentDataPath, and the current run.
/// </summary>
public class GameDataManager
{
	/// <summary>
	/// The current run; null until a run starts.
	/// </summary>
	public static GameInfo gameInfo;
	/// <summary>
	/// Free revives left today and paid revives this run.
	/// </summary>
	public static int Freenum;
	public static int Rebornnum;
	/// <summary>
	/// True while the first-play guidance runs; tishiyu is its step.
	/// </summary>
	public static bool firstgame;
	public static int tishiyu;

	static GameSaveData saveData;
	static XmlSerializer serializer = new XmlSerializer(typeof(GameSaveData));

	static string SavePath()
	{
		return Path.Combine(Application.persistentDataPath, "save.xml");
	}

	public static void Init()
	{
		if (!File.Exists(SavePath()))
		{
			saveData = new GameSaveData();
			return;
		}
		using (FileStream stream = File.OpenRead(SavePath()))
		{
			saveData = (GameSaveData)serializer.Deserialize(stream);
		}
	}

	public static GameSaveData getSaveData()
	{
		return saveData;
	}

	public static void SaveData()
	{
		using (FileStream stream = File.Create(SavePath()))
		{
			serializer.Serialize(stream, saveData);
		}
	}

	static HeroLevelData CurHeroLevel()
	{
		return HeroLevelData.GetData(saveData.heroId, saveData.GetHeroLevel(saveData.CurHero));
	}

	/// <summary>
	/// Takes one stamina and starts a run at the current hero's life; false with no stamina.
	/// </summary>
	public static bool StartOnceGame()
	{
		if (saveData.ActTime <= 0)
		{
			return false;
		}
		saveData.ActTime--;
		gameInfo = new GameInfo();
		gameInfo.maxlife = CurHeroLevel().life;
		gameInfo.life = gameInfo.maxlife;
		SaveData();
		return true;
	}

	/// <summary>
	/// Adds the current hero's score and coin bonus percentages to the run.
	/// </summary>
	public static void UpdateGameScore()
	{
		HeroLevelData level = CurHeroLevel();
		gameInfo.score += gameInfo.score * level.addScore / 100;
		gameInfo.money += gameInfo.money * level.addMoney / 100;
	}

	/// <summary>
	/// Adds the run's coins to the save and keeps its score when it beats the high score; true on
	/// a new best.
	/// </summary>
	public static bool SaveGameResult()
	{
		saveData.money += gameInfo.money;
		bool newBest = gameInfo.score > saveData.HighScore;
		if (newBest)
		{
			saveData.HighScore = gameInfo.score;
		}
		SaveData();
		return newBest;
	}
}
