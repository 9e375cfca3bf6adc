/*
 * Runs the weapon selection menu. A scroll index over six WeaponsGUI entries picks the weapon
 * whose name, info, image and status panel are shown. Clicks are raycast from the camera and
 * dispatched by collider name. SetWeapon chooses among the unlocked, coin-price and power panels
 * using the flags in Constants.Instance.weaponsData. Powers are bought at once, other weapons go
 * through the AreYouSure popup, and Play starts the game through LoadingScreen, with the story
 * scene only on the first play.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Inspector-edited text, image and type for one weapon entry; the type's integer value is shown as
/// its price.
/// </summary>
[System.Serializable]
public class WeaponsGUI
{
	public string Name;
	public string info;
	public Texture2D WeaponImg;
	public WeaponsData.WeaponTypeForMenu weaponType;
	
}

public class WeaponSelectionScreen : MonoBehaviour {
	
	public GameObject SoundOn,SoundOff;
	
	public static WeaponSelectionScreen Instance;
	/// <summary>
	/// indexOfScroll reaches 5, so all six slots must be filled.
	/// </summary>
	public WeaponsGUI[] weaponsGUI=new WeaponsGUI[6];
	int indexOfScroll;
	
	public Material disableMat,invisibleMat;
	
	public Renderer PreviousBtn;
	public Renderer NextBtn;
	
	public TextMesh InfoText;
	public TextMesh NameText;
	
	public Material WeaponImage;
	
	public WeaponsGUI currentWpnGui;
	
	public GameObject CoinsIfNotUnlocked;
	public TextMesh CostIfNotUnlocked;
	
	public GameObject PowersIfPowers;
	public TextMesh CostIfPower;
	public TextMesh AvailableTextIfPower;
	
	public GameObject UnlockedIfUnlocked;
	
	void Awake()
	{
		Instance=this;
	}
	

	
	// Use this for initialization
	IEnumerator Start () {
		
		yield return new WaitForSeconds(0.5f);
		
		SoundOn.SetActive(Constants.Instance.isSoundOn);
		SoundOff.SetActive(!Constants.Instance.isSoundOn);
	}
	void OnEnable()
	{
		// Opening the screen always starts at weapon 0, so the buttons are put into the same state
		// ScrollWeapon gives index 0.
		indexOfScroll=0;
		PreviousBtn.sharedMaterial=disableMat;
		PreviousBtn.collider.enabled=false;
		
		NextBtn.sharedMaterial=invisibleMat;
		NextBtn.collider.enabled=true;
		
		SetWeapon();
		
		// On the first enable this can run before Constants.Instance is set; Start then sets the
		// sound buttons after its delay.
		if (Constants.Instance)
		{
			SoundOn.SetActive(Constants.Instance.isSoundOn);
			SoundOff.SetActive(!Constants.Instance.isSoundOn);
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
				
				if (colName=="Sound-off")
				{
					Constants.Instance.ToggleSound();
					
					SoundOn.SetActive(Constants.Instance.isSoundOn);
					SoundOff.SetActive(!Constants.Instance.isSoundOn);
					
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="Sound-on")
				{
					Constants.Instance.ToggleSound();
					
					SoundOn.SetActive(Constants.Instance.isSoundOn);
					SoundOff.SetActive(!Constants.Instance.isSoundOn);
					
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
				}
				else if (colName=="Back")
				{
					
					CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.PlayerSelectionScreen]);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="Play")
				{
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
					// GetInt returns 0 for a missing key, so the story scene plays on the first
					// Play only, and the flag is saved before any load starts.
					if (PlayerPrefs.GetInt("StoryShown")==0)
					{
						PlayerPrefs.SetInt("StoryShown",1);
						PlayerPrefs.Save();
						
						MainStoryPlayController.toLoadMainScene=true;
						LoadingScreen.LoadLevel("StoryLine");
					}
					else
					{
						LoadingScreen.LoadLevel("MainGameScene");
					}
				
				}
				else if (colName=="Next")
				{
					
					ScrollWeapon(true);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
				}
				else if (colName=="Previous")
				{
					
					ScrollWeapon(false);
					
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="Shop")
				{
					ShopScreenAndManager.PreviousScreenAndProperty=CameraMovement.currentScreenAndProperty;
					
					CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.ShopScreen]);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
				}
				else if (colName=="More")
				{
					
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					Constants.Instance.More();
				}
				else if (colName=="BuyBox")
				{

					// When canBuy refuses, the not-enough-coins popup opens with neither
					// NotEnoughCoinsText flag set, and the early return keeps the click sound at
					// the end of this branch from playing.
					if (!Constants.Instance.weaponsData.canBuy(currentWpnGui.weaponType))
					{
						CommonCoinsUpdater.Instance.PlayBtnClickSound();
						ShopScreenAndManager.Instance.NotEnoughCoins.SetActive(true);
						
						ShopScreenAndManager.PreviousScreenAndProperty=CameraMovement.currentScreenAndProperty;
						Camera.main.transform.position=new Vector3(-100f,0f,-10f);
						return;
					}
					
					
					// Powers are bought on the spot with no confirmation: buy, save, reload, then
					// refresh the panel so the new Available count and coin total appear.
					if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.GRAVITON || currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.TIMEWRAP)
					{
						ShopScreenAndManager.currentlyBuying=ShopScreenAndManager.ProductType.Powers;
						Constants.Instance.weaponsData.Buy(currentWpnGui.weaponType);
						Constants.Instance.weaponsData.SaveWeaponsData();
						Constants.Instance.weaponsData.LoadAllData();
						
						Instance.SetWeapon();
						
						CommonCoinsUpdater.Instance.UpdateCoinsText();
					}
					else
					{
						
						ShopScreenAndManager.currentlyBuying=ShopScreenAndManager.ProductType.Weapons;
						// Other weapons wait for the AreYouSure popup, which is given the weapon
						// type before it is shown.
						AreYouSure.weaponBuying=currentWpnGui.weaponType;
						
						ShopScreenAndManager.Instance.AreYouSureObject.SetActive(true);
						
						ShopScreenAndManager.PreviousScreenAndProperty=CameraMovement.currentScreenAndProperty;
						Camera.main.transform.position=new Vector3(-100f,0f,-10f);
					}
					// Both successful buy paths reach this single click sound.
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				
			}
		}
	}
	
	
	void ScrollWeapon(bool next)
	{
		if (next)
		{
			indexOfScroll++;
			// Clamped rather than wrapped, so Next at 5 stays at 5 and Previous at 0 stays at 0.
			if (indexOfScroll>5)
				indexOfScroll=5;
			
		}
		else
		{
			indexOfScroll--;
			if (indexOfScroll<0)
				indexOfScroll=0;
		}
		
		if (indexOfScroll==0)
		{
			PreviousBtn.sharedMaterial=disableMat;
			PreviousBtn.collider.enabled=false; 
		}
		else if (indexOfScroll==5)
		{
			NextBtn.sharedMaterial=disableMat;
			NextBtn.collider.enabled=false;
		}
		else
		{
			// Example: stepping back from 5 to 4 finds Next's collider off and turns it on again
			// with invisibleMat.
			if (!PreviousBtn.collider.enabled)
			{
				PreviousBtn.sharedMaterial=invisibleMat;
				PreviousBtn.collider.enabled=true;
			}
			if (!NextBtn.collider.enabled)
			{
				NextBtn.sharedMaterial=invisibleMat;
				NextBtn.collider.enabled=true;
			}
		}
		SetWeapon();
	}
	
	/// <summary>
	/// Shows the entry at indexOfScroll; a weaponType matched by none of the branches below leaves
	/// the three panels as the previous weapon set them.
	/// </summary>
	public void SetWeapon()
	{
		
		currentWpnGui=weaponsGUI[indexOfScroll];
		
		NameText.text=currentWpnGui.Name;
		InfoText.text=currentWpnGui.info;
		
		// A null image leaves the previous weapon's texture on WeaponImage.
		if (currentWpnGui.WeaponImg!=null)
			WeaponImage.mainTexture=currentWpnGui.WeaponImg;
		
		
		print(currentWpnGui.weaponType);
		
		// PHOTON always counts as unlocked and never shows a price.
		if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.PHOTON)
		{
			
			
			UnlockedIfUnlocked.SetActive(true);
			PowersIfPowers.SetActive(false);
			CoinsIfNotUnlocked.SetActive(false);
		}
		else if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.LASER)
		{
			if (Constants.Instance.weaponsData.isLaserGunUnlocked)
			{
				UnlockedIfUnlocked.SetActive(true);
				PowersIfPowers.SetActive(false);
				CoinsIfNotUnlocked.SetActive(false);
				
			}
			else
			{
				UnlockedIfUnlocked.SetActive(false);
				PowersIfPowers.SetActive(false);
				CoinsIfNotUnlocked.SetActive(true);
				
				// The price is the weapon type's integer enum value, and PHASER, BLACKRADION and
				// both powers use the same rule.
				CostIfNotUnlocked.text=((int)currentWpnGui.weaponType).ToString();
			}
		}
		else if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.PHASER)
		{
			
			if (Constants.Instance.weaponsData.isPhaserGunUnlocked)
			{
				UnlockedIfUnlocked.SetActive(true);
				PowersIfPowers.SetActive(false);
				CoinsIfNotUnlocked.SetActive(false);
			}
			else
			{
				UnlockedIfUnlocked.SetActive(false);
				PowersIfPowers.SetActive(false);
				CoinsIfNotUnlocked.SetActive(true);
				
				CostIfNotUnlocked.text=((int)currentWpnGui.weaponType).ToString();
			}
		}
		else if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.BLACKRADION)
		{
			if (Constants.Instance.weaponsData.isBlackRadionGunUnlocked)
			{
				UnlockedIfUnlocked.SetActive(true);
				PowersIfPowers.SetActive(false);
				CoinsIfNotUnlocked.SetActive(false);
			}
			else
			{
				UnlockedIfUnlocked.SetActive(false);
				PowersIfPowers.SetActive(false);
				CoinsIfNotUnlocked.SetActive(true);
				
				CostIfNotUnlocked.text=((int)currentWpnGui.weaponType).ToString();
			}
		}
		
		else if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.GRAVITON)
		{
			UnlockedIfUnlocked.SetActive(false);
			PowersIfPowers.SetActive(true);
			CoinsIfNotUnlocked.SetActive(false);
			
			AvailableTextIfPower.text="Available : "+Constants.Instance.weaponsData.GravitonAvailable;
			CostIfPower.text=((int)currentWpnGui.weaponType).ToString();
		}
		else if (currentWpnGui.weaponType==WeaponsData.WeaponTypeForMenu.TIMEWRAP)
		{
			
			UnlockedIfUnlocked.SetActive(false);
			PowersIfPowers.SetActive(true);
			CoinsIfNotUnlocked.SetActive(false);
			
			AvailableTextIfPower.text="Available : "+Constants.Instance.weaponsData.TimeWrapAvailable;
			CostIfPower.text=((int)currentWpnGui.weaponType).ToString();
		}
		
		
		
	}
}
