using UnityEngine;

/// <summary>
/// Opens the pop-up windows, one at a time.
/// </summary>
public class PopWindowMgr : MonoBehaviour
{
	public static PopWindowMgr instance;

	public GameObject rewardUI;
	public GameObject packageUI;
	public GameObject setMusicUI;
	public GameObject chestUI;
	public GameObject guidanceUI2;
	public GameObject qianhuatishiUI;

	GameObject curWnd;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Stamps today into the save, so the daily reward comes once a day.
	/// </summary>
	public void ShowRewardUI()
	{
		GameDataManager.getSaveData().getDayTimeMark = System.DateTime.Now.Date.ToString("d");
		GameDataManager.SaveData();
		ShowPopWnd(rewardUI);
	}

	public void ShowPackageUI()
	{
		ShowPopWnd(packageUI);
	}

	public void ShowSetMusicUI()
	{
		ShowPopWnd(setMusicUI);
	}

	public void ShowChestUI()
	{
		ShowPopWnd(chestUI);
	}

	public void ShowGuidanceUI2()
	{
		ShowPopWnd(guidanceUI2);
	}

	public void ShowqianhuatishiUI()
	{
		ShowPopWnd(qianhuatishiUI);
	}

	public void ClosePopWnd()
	{
		if (curWnd)
		{
			curWnd.SetActive(false);
		}
		curWnd = null;
	}

	void ShowPopWnd(GameObject wnd)
	{
		ClosePopWnd();
		wnd.SetActive(true);
		curWnd = wnd;
	}
}
