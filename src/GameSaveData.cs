using System;
using System.Collections.Generic;

/// <summary>
/// The save, written as XML by GameDataManager. Hero grades and levels are kept by hero index.
/// </summary>
public class GameSaveData
{
	public int HighScore;
	public int money;
	public int CurHero;
	public UInt32[] heroGrades = { 1, 1 };
	public UInt32[] heroLevels = { 1, 1 };
	public List<ItemInfo> items = new List<ItemInfo>();
	public bool firstone;
	public string getDayTimeMark = "";
	public int ActTime = 5;

	/// <summary>
	/// Hero ids start at 1 and the hero index at 0.
	/// </summary>
	public UInt32 heroId
	{
		get { return (UInt32)(CurHero + 1); }
	}

	public UInt32 GetHeroGrade(int index)
	{
		return heroGrades[index];
	}

	public UInt32 GetHeroLevel(int index)
	{
		return heroLevels[index];
	}

	public void AddItemCount(UInt32 id, int count)
	{
		ItemInfo held = items.Find(item => item.id == id);
		if (held == null)
		{
			held = new ItemInfo();
			held.id = id;
			items.Add(held);
		}
		held.count += count;
	}
}
