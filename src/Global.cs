using System;

/// <summary>
/// Scene names, score grades, the stamina countdown and the revive prices.
/// </summary>
public class Global
{
	public static string game_start = "GameStart";
	public static string loading = "Loading";
	public static string game_scene = "Game";
	public static string game_result = "GameResult";
	public static string hero_scene = "Hero";

	public static int xpFullValue = 100;

	/// <summary>
	/// Ascending scores; a score above scoreGrades[i] earns grade i + 1, whose flag is
	/// scoreGradeFlags[i + 1]. Flag 0 is no grade.
	/// </summary>
	public static int[] scoreGrades = { 1000, 5000, 10000 };
	public static string[] scoreGradeFlags = { "grade_none", "grade_c", "grade_b", "grade_a" };

	/// <summary>
	/// Stamina countdown in seconds: CountNum is its full length.
	/// </summary>
	public static int CountNum = 300;
	public static int CountdownNum = CountNum;
	public static int StartUItime = 0;

	public static int reborn_gold = 100;
	public static int reborn_goldtwo = 200;
	public static int reborn_goldthree = 400;
}
