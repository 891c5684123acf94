using UnityEngine;

/// <summary>
/// The next score target: the first grade that the high score has not passed, or the top one.
/// </summary>
public class TargetPanel : MonoBehaviour
{
	public UILabel targetLabel;
	public UISprite targetFlag;

	void Start()
	{
		UpdatePanel();
	}

	public void UpdatePanel()
	{
		int next = Global.scoreGrades.Length - 1;
		for (int i = next; i >= 0; --i)
		{
			if (GameDataManager.getSaveData().HighScore <= Global.scoreGrades[i])
			{
				next = i;
			}
		}
		targetLabel.text = Global.scoreGrades[next].ToString();
		targetFlag.spriteName = Global.scoreGradeFlags[next + 1];
	}
}
