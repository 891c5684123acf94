/*
 * Reads the config tables from GameData.xml once into the static data instance, then looks rows up
 * in them by hero id, by hero and level, by item id or by grade. Every lookup goes through
 * ConfigManager.data, so InitAllData must have run first. Each lookup uses Array.Find, which gives
 * the first matching row or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The config tables, read once from GameData.xml in Application.streamingAssetsPath.
/// </summary>
public class ConfigManager
{
	public HeroTypeData[] heroTypes;
	public HeroLevelData[] heroLevels;
	public ItemTypeData[] itemTypes;
	public ItemRulesData[] itemRules;

	public static ConfigManager data;

	/// <summary>
	/// Only the first call reads the file; later calls return at once, even when the file has
	/// changed since.
	/// </summary>
	public static void InitAllData()
	{
		if (data != null)
		{
			return;
		}
		using (FileStream stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, "GameData.xml")))
		{
			// XmlSerializer fills the public instance fields from elements of the same names under
			// a ConfigManager root; the static data field is never read from the file.
			data = (ConfigManager)new XmlSerializer(typeof(ConfigManager)).Deserialize(stream);
		}
	}
}

public class HeroInfo
{
	public string heroLook;
}

public class HeroTypeData
{
	public UInt32 id;
	public string name;
	public string xpSkill;
	public string heroHead;
	/// <summary>
	/// The hero's look for each grade, grade 1 first.
	/// </summary>
	public string[] heroLooks;

	public static HeroTypeData GetData(UInt32 heroId)
	{
		return Array.Find(ConfigManager.data.heroTypes, hero => hero.id == heroId);
	}

	public static HeroInfo GetHeroInfo(UInt32 heroId, UInt32 grade)
	{
		HeroInfo hi = new HeroInfo();
		// Grades count from 1, so grade 2 reads heroLooks[1]. An unknown hero throws
		// NullReferenceException. Grade 0 wraps to uint.MaxValue and throws
		// IndexOutOfRangeException, as does a grade past the end of the array.
		hi.heroLook = GetData(heroId).heroLooks[grade - 1];
		return hi;
	}
}

public class HeroLevelData
{
	public UInt32 heroId;
	public UInt32 level;
	public int life;
	public int addScore;
	public int damage;
	public int addMoney;
	public int fightValue;

	public static HeroLevelData GetData(UInt32 heroId, UInt32 level)
	{
		return Array.Find(ConfigManager.data.heroLevels, data => data.heroId == heroId && data.level == level);
	}
}

public class ItemInfo
{
	public UInt32 id;
	public int count;
}

public class ItemTypeData
{
	public UInt32 id;
	public string name;
	public string icon;

	public static ItemTypeData GetData(UInt32 id)
	{
		return Array.Find(ConfigManager.data.itemTypes, item => item.id == id);
	}
}

/// <summary>
/// The items that a run of a score grade earns.
/// </summary>
public class ItemRulesData
{
	public int grade;
	public List<ItemInfo> items;

	public static List<ItemInfo> GetData(int grade)
	{
		// A grade with no rule throws NullReferenceException, since .items is read from
		// Array.Find's null.
		return Array.Find(ConfigManager.data.itemRules, rule => rule.grade == grade).items;
	}
}
