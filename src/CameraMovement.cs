/*
 * Switches the menu camera between screens and enables only the controller script of the screen
 * being shown. Start schedules PostStart, which shows the screen at DefaultScreenIndex
 * (PreSetScreen can change it beforehand), and a later call hides the loading overlay.
 * SetTargetScreen stores the chosen screen in a static field and jumps the camera straight to its
 * position.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public enum ScreenType {MainScreen, LevelScreen, PlayerSelectionScreen,WeaponSelection, ShopScreen, HelpScreen};
	public GameObject LoadScreen;
	public static int DefaultScreenIndex = 0;
	public static CameraMovement Instance;

	void Awake()
	{
		Instance = this;
	}
	public ScreenAndProperty[] screens;
	public static Vector3 TargetMainScreen = new Vector3(0,0,-10);
	public static Vector3 TargetLevelScreen = new Vector3(0,-20,-10);
	private Vector3 	  TargetLocation;
	
    public static void PreSetScreen(int Index)
	{
		DefaultScreenIndex = Index;
	}

	void Start()
	{
		print("Call from Camera at " + Time.time);
		// PostStart runs after a short delay, so screens must hold DefaultScreenIndex by then;
		// with index 0 the first entry is shown.
		Invoke("PostStart", 0.01f);
		Invoke("HideLoadingScreen", 1f);
	}

	void HideLoadingScreen()
	{
		LoadScreen.SetActive(false);
	}

	void PostStart()
	{
		SetTargetScreen(screens[DefaultScreenIndex]);
	}

	public static ScreenAndProperty currentScreenAndProperty;

	public void SetTargetScreen(ScreenAndProperty scr)
	{
		currentScreenAndProperty = scr;
		transform.position = scr.TargetLocation;

		foreach(ScreenAndProperty a in screens)
		{
			MonoBehaviour m = a.AttachedScript;
			// Only the instance passed in stays enabled; a screen not in screens leaves every
			// controller disabled.
			if(a != scr)
			{
				EditorLogger.Log(m.gameObject.name);
				m.enabled = false;
			}
			else
			{
				m.enabled = true;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Escape quits from any screen; in the editor Application.Quit has no effect.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
