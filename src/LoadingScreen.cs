/*
 * Loads a scene through the intermediate "LoadingScreen" scene. LoadLevel stores the target in a
 * static field, which survives the scene change. When that scene starts, it begins an async load
 * of the stored name and shows the progress as a percentage each frame.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	private static AsyncOperation loadingOperation;

	private static string LevelToLoad="MainGameScene";
		
	public TextMesh text;
	
	
	// Use this for initialization
	void Start () {
		AdvertisementHandler.HideAds();
		loadingOperation = Application.LoadLevelAsync(LevelToLoad);
	}
	
	public static void LoadLevel(string levelName)
	{
		LevelToLoad=levelName;
		Application.LoadLevel("LoadingScreen");
	}
	
	void Update () {
		ProcessProgress(loadingOperation.progress);
	}
	
	void ProcessProgress(float progress)
	{
		text.text="Loading ("+Mathf.RoundToInt(progress*100f)+")";
			
	}

}
