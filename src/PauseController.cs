/*
 * Manages the pause screen and the menu actions reached from it. InitPauseScreen remembers the
 * current time scale, sets Time.timeScale to 0, shows the pause object, hides the power GUI and
 * saves coin and weapon data. ResumeGame restores the remembered scale. Coming back to the app
 * from the background opens the pause screen on its own. The reload, home and level-screen actions
 * reset both time scales before loading a scene.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {
	    void Start()
	    {        
			// A Constants instance is created here if none exists yet, because isSoundOn is read
			// just below.
			if(!Constants.Instance){
				Constants.Instance = new Constants();
			}

	        PauseScreenObject.SetActive(false) ;
	        TimeStarted = Time.time ;
	        SoundOff.SetActive(!Constants.Instance.isSoundOn) ;
	    }
	
	    public static PauseController Instance;
	    float TimeStarted;
	    void Awake()
		{
	        // Instance is set in Awake, so it is ready before any Start method (such as
	        // TheJoyStick's) uses it.
	        Instance = this;
	    }
	
	    public GameObject PauseScreenObject ;
	    public GameObject SoundOff;
	    
	    void OnApplicationPause(bool pause)
	    {
	        if(pause == false)
	        {   
	            // Returning within 3 s of Start does not pause. A timeScale of 0 means the game is
	            // already paused, so the screen is not opened twice.
	            if((Time.time - TimeStarted)>3f)
	            {
	                AudioListener.volume = Constants.Instance.isSoundOn?1:0;
	                if(Time.timeScale != 0)
	                {
	                    InitPauseScreen() ;
	                }
					
	            }
	        }
	    }
	
	    public void InitPauseScreen()
	    {
	        // After game over, pausing does nothing.
	        if(!GameOverAndScore.Instance.isGameOver)
	        {
	            UniversalLinker.Instance.PlayBtnClickSound() ;
	            // The current scale is kept so ResumeGame can restore it, for example 0.5 during a
	            // slow-motion effect.
	            lastTimeScale = Time.timeScale ;
	            Time.timeScale = 0 ;
	            PauseScreenObject.SetActive(true) ;
	            UniversalLinker.Instance.ShowHidePowerNumberGUI(false) ;
	            Constants.Instance.coinsData.SaveCoinsData() ;
	            Constants.Instance.weaponsData.SaveWeaponsData() ;
	        }
	    }
		
		/// <summary>
		/// The default of 1 means a resume before any pause gives normal speed.
		/// </summary>
		float lastTimeScale = 1f ;
	    public void ResumeGame()
	    {

	        UniversalLinker.Instance.PlayBtnClickSound() ;
			Time.timeScale = lastTimeScale;
			print("lastTimeScale :: " + lastTimeScale);
	        PauseScreenObject.SetActive(false) ;
	        UniversalLinker.Instance.ShowHidePowerNumberGUI(true) ;
	    }
	
	    public void ReloadGame()
	    {
	        UniversalLinker.Instance.PlayBtnClickSound() ;
	        // Time.timeScale and the static relativeTimeFactor outlive a scene load, so both are
	        // reset before loading.
	        Time.timeScale = 1f;
	        PlayerController.relativeTimeFactor = 1f;
			LoadingScreen.LoadLevel(Application.loadedLevelName);
	    }
	
	    public void GoHome()
	    {
	        UniversalLinker.Instance.PlayBtnClickSound() ;
	        Time.timeScale = 1f;
	        PlayerController.relativeTimeFactor = 1f;
			// The screen type is chosen before MainMenuScreen loads; GoLevelScreen differs only in
			// passing LevelScreen.
			CameraMovement.PreSetScreen((int)CameraMovement.ScreenType.MainScreen) ;
			LoadingScreen.LoadLevel("MainMenuScreen");
			Constants.Instance.DestroyMapDelay() ;
	    }
	
	    public void GoLevelScreen()
	    {
	        UniversalLinker.Instance.PlayBtnClickSound() ;
	        Time.timeScale = 1f;
	        PlayerController.relativeTimeFactor = 1f;
			CameraMovement.PreSetScreen((int)CameraMovement.ScreenType.LevelScreen) ;
			LoadingScreen.LoadLevel("MainMenuScreen");
			Constants.Instance.DestroyMapDelay() ;
	    }
	
	    public void SoundOperation()
	    {
	        Constants.Instance.ToggleSound () ;
	        // The SoundOff marker is shown when sound ends up off after the toggle.
	        SoundOff.SetActive(!Constants.Instance.isSoundOn) ;
	        UniversalLinker.Instance.PlayBtnClickSound() ;
	    }
	
	    public void TellAFriend()
	    {
	        UniversalLinker.Instance.PlayBtnClickSound() ;
	    }
}
