using UnityEngine;

/// <summary>
/// The game scene's controller.
/// </summary>
public class GameControll : MonoBehaviour
{
	/// <summary>
	/// Revives with a free revive while any is left, else for the price of the next paid revive;
	/// false, changing nothing, where the coins don't cover it.
	/// </summary>
	public bool Reborn()
	{
		if (GameDataManager.Freenum > 0)
		{
			GameDataManager.Freenum--;
		}
		else
		{
			int price = Global.reborn_goldthree;
			if (GameDataManager.Rebornnum == 0)
			{
				price = Global.reborn_gold;
			}
			else if (GameDataManager.Rebornnum == 1)
			{
				price = Global.reborn_goldtwo;
			}
			if (GameDataManager.getSaveData().money < price)
			{
				return false;
			}
			GameDataManager.getSaveData().money -= price;
			GameDataManager.Rebornnum++;
			GameDataManager.SaveData();
		}
		GameDataManager.gameInfo.life = GameDataManager.gameInfo.maxlife;
		return true;
	}
}
