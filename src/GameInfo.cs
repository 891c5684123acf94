using System;

/// <summary>
/// One run's values.
/// </summary>
public class GameInfo
{
	public int life;
	public int maxlife;
	/// <summary>
	/// The boss's life left, 0..1.
	/// </summary>
	public float bosslife;
	public int xpValue;
	public int score;
	public int money;
}
