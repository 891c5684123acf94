/*
 * Holds the fixed English text that the hero labels put before their values, and the result
 * screen's message for a run that earns no item.
 */
using System;

public class GlobalString
{
	public static string nameLabel = "Name: ";
	public static string levelLabel = "Level: ";
	public static string lifeLabel = "Life: ";
	public static string scoreaddLabel = "Score +";
	public static string attackLabel = "Attack: ";
	public static string moneyaddLabel = "Coins +";
	public static string xpskillLabel = "Skill: ";
	public static string noItemAward = "No item this time";
}
