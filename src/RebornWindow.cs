/*
 * Handles the revive popup during play. Revive asks the scene's GameControll to revive and, on
 * success, updates the cost label and resumes time. Back clears the revive count, saves, and opens
 * the results scene.
 */
using UnityEngine;

public class RebornWindow : MonoBehaviour 
{
	public UILabel Fhlabel;

	public GameObject backBtn;
	public GameObject rebornBtn;
	

	GameControll gameControll;
	// Use this for initialization
	void  Start()
	{
		if(backBtn)
		{
			UIEventListener.Get(backBtn).onClick = OnBackBtnClick;
		}
		
		if(rebornBtn)
		{
			UIEventListener.Get(rebornBtn).onClick = OnRebornBtnClick;
		}

		GameObject gc = GameObject.Find("GameControll");
		if(gc)
		{
			gameControll = gc.GetComponent<GameControll>();
		}

		// Once the free revives are used up, the label shows the gold price.
		if (GameDataManager.Freenum == 0) {
			Fhlabel.text = Global.reborn_gold.ToString();
		}
	}
	
	void OnRebornBtnClick(GameObject btn)
	{
		// Nothing happens when no GameControll object was found or when Reborn refuses.
		if(gameControll != null && gameControll.Reborn())
		{
			// With no free revives left, the label shows one of three price tiers chosen by
			// Rebornnum from 0 to 2. Any other value leaves the label as it is.
			if(GameDataManager.Freenum <= 0){
				if(GameDataManager.Rebornnum == 0){
					Fhlabel.text = Global.reborn_gold.ToString();
				}else if(GameDataManager.Rebornnum == 1){
					Fhlabel.text = Global.reborn_goldtwo.ToString();
				}else if(GameDataManager.Rebornnum == 2){
					Fhlabel.text = Global.reborn_goldthree.ToString();
				}
			}
			gameObject.SetActive(false);
			Time.timeScale = 1;
		}
	}
	
	void OnBackBtnClick(GameObject btn)
	{
		// Clears the revive count so the next game starts at the first price tier.
		GameDataManager.Rebornnum = 0;
		GameDataManager.SaveData();
		Application.LoadLevel(Global.game_result);	
		Time.timeScale = 1;
	}
	

}
