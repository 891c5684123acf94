/*
 * Handles the pause popup. Continue hides it, and back saves and returns to the start scene. Both
 * restore Time.timeScale to 1.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour 
{
	public GameObject continueBtn;
	public GameObject backBtn;

    public GameObject a;

	// Use this for initialization
	void  Start()
	{
				
		if(continueBtn)
		{
			UIEventListener.Get(continueBtn).onClick = OnContinueBtnClick;
		}
				
		if(backBtn)
		{
			UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		}
	}
	

	void OnContinueBtnClick(GameObject btn)
	{
		gameObject.SetActive(false);
		Time.timeScale = 1;		
	}
	
	void OnBackBtnClick(GameObject btn)
	{
		GameDataManager.SaveData();
		Application.LoadLevel(Global.game_start);	
		// Time.timeScale is global and outlives scene loads, so it is reset to 1 here.
		Time.timeScale = 1;
	}
	

}
