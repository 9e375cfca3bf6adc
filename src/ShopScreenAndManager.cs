/*
 * Keeps the shop flow's shared state in statics: the product kind being bought, the screen to
 * return to, and the two popup objects. It also handles clicks on the shop screen, but only while
 * ShopLoader.canInteract is true. Back returns to whichever screen the calling menu stored before
 * opening the shop.
 */
using UnityEngine;

public class ShopScreenAndManager : MonoBehaviour {

	public static ProductType currentlyBuying;
	public GameObject AreYouSureObject;
	public GameObject NotEnoughCoins;
	public static ScreenAndProperty PreviousScreenAndProperty;
	public static ShopScreenAndManager Instance;
	
	void Awake()
	{
		Instance=this;
	}

	// Update is called once per frame
	void Update () {
		ProcessInput();	
	}
	
	void ProcessInput()
	{
		if (ShopLoader.canInteract)
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 touch=Input.mousePosition;
			RaycastHit hit;
			if (Physics.Raycast(( Camera.main.ScreenPointToRay(touch)), out hit, 100.0f))
			{
				string colName=hit.collider.name;
				
				if (colName=="Back")
				{
					CameraMovement.Instance.SetTargetScreen(PreviousScreenAndProperty);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="RestorePurchase")
				{
					
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName.Contains("product"))
				{
					
				}
				
			}
		}
	}
	
	
	public enum ProductType {Weapons,Powers,Characters,Levels};
}
