/*
 * Runs the character selection menu. A click is raycast from the camera and dispatched by collider
 * name. A scroll index over playerSelections picks which entry's name, age, bio and texture are
 * shown. Entries 0–3 display the Max model and 4–7 the Zoe model, and the unused model is moved to
 * y = -1000 rather than deactivated. Both models keep playing the same random clip, while sound,
 * shop, weapon-screen and unlock clicks hand off to Constants, CameraMovement and
 * ShopScreenAndManager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Inspector-edited data for one selectable character, read by SetPlayer and SetDetails.
/// </summary>
[System.Serializable]
public class Players
{
	public string Name;
	public string Age;
	public string Bio;
	public Texture2D TextureOfPlayer;
}


public class PlayerSelectionScreen : MonoBehaviour {
	public GameObject SoundOn,SoundOff;
	public string list="";
	/// <summary>
	/// Set in Awake; only the most recently awakened instance is kept.
	/// </summary>
	public static PlayerSelectionScreen Instance;
	public Players[] playerSelections;
	public Material MaxMaterial,ZoeMaterial;
	public GameObject MaxPrefab,ZoePrefab;
	string[] ListOfGoodAnimationsToPlay;
	/// <summary>
	/// Index 0 holds the Max model's Animation, index 1 the Zoe model's; both are filled in
	/// PreStart.
	/// </summary>
	Animation[] animationLinks=new Animation[2];
	/// <summary>
	/// Local y of whichever model is on display; the other model sits at -1000.
	/// </summary>
	float NormalY=-6.763008f;
	public GameObject Lock;
	Players currentPlayer;
	/// <summary>
	/// Kept in 0..7 by ScrollPlayer, so playerSelections needs at least eight entries.
	/// </summary>
	int IndexOfScroll;
	
	public TextMesh TextMesh_PlayerName,TextMesh_Age,TextMesh_Bio;
	
	public GameObject Previous,Next;
	
	public Material TransparentMat,DisabledMat;
	
	
	void Awake()
	{
		Instance=this;
	}
	
	void PreStart()
	{
		animationLinks[0]=MaxPrefab.animation;
		animationLinks[1]=ZoePrefab.animation;
		
		// emo01 appears twice in this list, so it is drawn twice as often as any other clip.
		ListOfGoodAnimationsToPlay=new string[]
		{
			"emo01",
			"walk03",
			"walk02",
			"walk01",
			"run03",
			"run02",
			"run01",
			"run-jump",
			"roll-left",
			"roll-forward",
			"roll-backward",
			"reload",
			"jump",
			"firing05",
			"firing04",
			"firing03",
			"firing02",
			"firing01",
			"emo03",
			"emo02",
			"emo01",
			"attack05",
			"attack04",
			"attack03",
			"attack02",
			"attack01"
		};
	}

	// Use this for initialization
	IEnumerator Start () {
		

		// PreStart runs before the first yield, so the animation links and clip list exist before
		// the first Update reaches PlayRandomAnimation.
		PreStart();
		yield return new WaitForSeconds(0.1f);
		
		SoundOn.SetActive(Constants.Instance.isSoundOn);
		SoundOff.SetActive(!Constants.Instance.isSoundOn);

		SetPlayer();

	}
	void OnEnable()
	{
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
		PlayRandomAnimation();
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
				
				// Both sound buttons do the same thing: they flip the setting and show the button
				// that matches the new state.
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
					
					CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.LevelScreen]);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="Previous")
				{
					
					ScrollPlayer(false);
					
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="Next")
				{
					
					ScrollPlayer(true);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
				}
				else if (colName=="Weapons")
				{
					// Without the all-players unlock, MaxMaterial gets the first entry's texture
					// back, so a skin previewed here does not stay on it.
					if (!Constants.Instance.weaponsData.isAllPlayersUnlocked)
					{
						
						MaxMaterial.mainTexture=playerSelections[0].TextureOfPlayer;
					}
					
					CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.WeaponSelection]);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
				}
				else if (colName=="Shop")
				{
					
					// Stored so the shop's Back button returns to this screen.
					ShopScreenAndManager.PreviousScreenAndProperty=CameraMovement.currentScreenAndProperty;
					
					CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.ShopScreen]);
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					
				}
				else if (colName=="More")
				{
					
					Constants.Instance.More();
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
				}
				else if (colName=="CharacterUnlockBox")
				{
					CommonCoinsUpdater.Instance.PlayBtnClickSound();
					// Example: 320 coins against a cost of 500 gives -180, so the not-enough-coins
					// popup opens instead of the confirmation.
					if (Constants.Instance.coinsData.TotalCoins-AreYouSure.costOfAllplayers<0)
					{
						// Makes NotEnoughCoinsText show the all-players message when it is
						// enabled.
						NotEnoughCoinsText.isPlayer=true;
						ShopScreenAndManager.Instance.NotEnoughCoins.SetActive(true);
						
						ShopScreenAndManager.PreviousScreenAndProperty=CameraMovement.currentScreenAndProperty;
						// Both popups are reached by moving the main camera to this fixed
						// position, and the current screen is stored first so Cancel can return to
						// it.
						Camera.main.transform.position=new Vector3(-100f,0f,-10f);
						return;
					}
					
					
					ShopScreenAndManager.currentlyBuying=ShopScreenAndManager.ProductType.Characters;
					ShopScreenAndManager.Instance.AreYouSureObject.SetActive(true);
					
					ShopScreenAndManager.PreviousScreenAndProperty=CameraMovement.currentScreenAndProperty;
					Camera.main.transform.position=new Vector3(-100f,0f,-10f);
				}
				
			}
		
		
		}
	}
	void PlayRandomAnimation()
	{
		
		// When either model's clip ends, both cross-fade to the same new clip and stay in step;
		// the model moved out of view keeps animating too.
		if (!animationLinks[0].isPlaying || !animationLinks[1].isPlaying)
		{
			// Random.Range with int arguments excludes the upper bound, so the index covers 0 to
			// Length-1.
			DualPlay(ListOfGoodAnimationsToPlay[Random.Range(0,ListOfGoodAnimationsToPlay.Length)]);
		}
		
	}
	
	void DualPlay(string animName)
	{
		animationLinks[0].CrossFade(animName);
		animationLinks[1].CrossFade(animName);
		
	}
	void SetDetails()
	{
		TextMesh_PlayerName.text=currentPlayer.Name;
		TextMesh_Age.text=currentPlayer.Age;
		TextMesh_Bio.text=currentPlayer.Bio;
		
	}
	
	public void RemoveLock()
	{
		Lock.SetActive(false);
	}
	
	
	public void SetPlayer()
	{
		
		
		// The lock icon shows on every entry but the first until all players are unlocked; once
		// they are, this method leaves the lock alone and RemoveLock turns it off.
		if (!Constants.Instance.weaponsData.isAllPlayersUnlocked)
		{
			if (IndexOfScroll>0)
			{
				Lock.SetActive(true);	
			}
			else
			{
				Lock.SetActive(false);
			}
		}
			
		if (IndexOfScroll>3)
		{
			// Without the unlock, Zoe's entries leave plrType at its previous value, since FEMALE
			// is set only when all players are unlocked.
			if (Constants.Instance.weaponsData.isAllPlayersUnlocked)
				MenuScreenGUI.plrType=MonsterAIParametersAndCommunication.PlayerType.FEMALE;
			
			// In both branches t is copied from Zoe's position, so both models share Zoe's x and z
			// and differ only in y.
			Vector3 t=ZoePrefab.transform.localPosition;
			t.y=NormalY;
			
			ZoePrefab.transform.localPosition=t;
			
			t.y=-1000f;
			MaxPrefab.transform.localPosition=t;
			
			
			currentPlayer=playerSelections[IndexOfScroll];
			ZoeMaterial.mainTexture=currentPlayer.TextureOfPlayer;
			
			
		}
		else
		{
			MenuScreenGUI.plrType=MonsterAIParametersAndCommunication.PlayerType.MALE;
			
			Vector3 t=ZoePrefab.transform.localPosition;
			t.y=-1000;
			ZoePrefab.transform.localPosition=t;
			
			
			t.y=NormalY;
			MaxPrefab.transform.localPosition=t;
			
			currentPlayer=playerSelections[IndexOfScroll];
			MaxMaterial.mainTexture=currentPlayer.TextureOfPlayer;
		}
			
		
		SetDetails();
		
			
	}
	void ScrollPlayer(bool positive)
	{
		if (positive)
			IndexOfScroll++;
		else
			IndexOfScroll--;
		
		// Going past 7 wraps to 0. The Previous collider is turned off at 0 and the Next collider
		// at 7, so those buttons cannot be clicked at the ends.
		if (IndexOfScroll>7)
			IndexOfScroll=0;
		
	
		if (IndexOfScroll==0)
		{
			
			Previous.collider.enabled=false;
			
			Previous.renderer.sharedMaterial=DisabledMat;
		}
		else if (IndexOfScroll==7)
		{
			
			Next.collider.enabled=false;
			Next.renderer.sharedMaterial=DisabledMat;
		}
		else
		{
			// A button disabled at an end is switched back on, with the transparent material, once
			// the index moves inward.
			if (!Previous.collider.enabled)
			{
				Previous.collider.enabled=true;
				Previous.renderer.sharedMaterial=TransparentMat;
			}
			
			if (!Next.collider.enabled)
			{
				Next.collider.enabled=true;
				Next.renderer.sharedMaterial=TransparentMat;
			}
		}
		
		SetPlayer();
	}
	
}
