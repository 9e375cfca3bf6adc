/*
 * Popup that tells the player how many coins are missing for an all-players or all-levels unlock.
 * Callers set the static isPlayer or isLevel flag before enabling it. Its Cancel and GoShop
 * buttons close it and clear both flags, so the next enable starts clean.
 */
using UnityEngine;

public class NotEnoughCoinsText : MonoBehaviour {
	
	public GameObject ForPlayersAndLevels;
	public TextMesh Text;
	
	public static bool isPlayer,isLevel;
	
	void OnEnable()
	{
		// The message container stays hidden unless a flag is set; if both are set, the level
		// message replaces the player one.
		ForPlayersAndLevels.SetActive(false);
        
		if (isPlayer)
		{
			// Example: a cost of 500 with 320 coins shows "You need 180 more coins".
			string message="You need "+(AreYouSure.costOfAllplayers-Constants.Instance.coinsData.TotalCoins)+" more coins\nto unlock all players.";
			
			ForPlayersAndLevels.SetActive(true);
			Text.text=message;
		}
			
		if (isLevel)
		{
			string message="You need "+(AreYouSure.costOfAllLevel-Constants.Instance.coinsData.TotalCoins)+" more coins\nto unlock all levels.";
			ForPlayersAndLevels.SetActive(true);
			Text.text=message;
		}
		
	}
	


	// Update is called once per frame
	void Update () {
		ProcessInput();	
	}
	
	void ProcessInput()
	{
		if (Input.GetMouseButtonDown(0))
		{

			Vector3 touch=Input.mousePosition;
			RaycastHit hit;
			if (Physics.Raycast(( Camera.main.ScreenPointToRay(touch)), out hit, 100.0f))
			{
				string colName=hit.collider.name;
				
				if (colName=="Cancel")
				{
					CameraMovement.Instance.SetTargetScreen(ShopScreenAndManager.PreviousScreenAndProperty);
					gameObject.SetActive(false);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					isPlayer=false;
					isLevel=false;
				}
				else if (colName=="GoShop")
				{
					
					CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.ShopScreen]);
					gameObject.SetActive(false);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					isPlayer=false;
					isLevel=false;
				} 
				
				
				
			}
		}
	}
}
