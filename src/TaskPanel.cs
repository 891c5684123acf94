using UnityEngine;

/// <summary>
/// One task a score grade: reach its score; done once the high score has passed it.
/// </summary>
public class TaskPanel : MonoBehaviour
{
	public UILabel[] taskLabels;

	void Start()
	{
		UpdateTaskItems();
	}

	public void UpdateTaskItems()
	{
		int highScore = GameDataManager.getSaveData().HighScore;
		for (int i = 0; i < Global.scoreGrades.Length; ++i)
		{
			taskLabels[i].text = Global.scoreGrades[i].ToString() + (highScore > Global.scoreGrades[i] ? " done" : "");
		}
	}
}
