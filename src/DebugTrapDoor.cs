/*
 * Draws a debug panel on each GUI pass: a password text field, then buttons that delete all
 * PlayerPrefs or add and save a million coins, each acting only if the typed text matches a fixed
 * string.
 */
using UnityEngine;

public class DebugTrapDoor : MonoBehaviour 
{
	string password = "default";

	void Start () 
	{
	
	}

	void OnGUI () 
	{
		Password();
		DeletePlayerPrefs();
		GiveMoreMillionCoins();
	}

	void Password()
	{
		password = GUILayout.TextField(password);
		GUILayout.Space (2);
		GUILayout.Space (2);
	}

	void DeletePlayerPrefs()
	{
		if (GUILayout.Button ("Delete")) 
		{
			if(password == "DEBUG_PASSWORD_PLACEHOLDER")
			{
				PlayerPrefs.DeleteAll();
			}
		}
		GUILayout.Space (2);
	}

	void GiveMoreMillionCoins()
	{
		if (GUILayout.Button ("1 M")) 
		{
			
			if(password == "DEBUG_PASSWORD_PLACEHOLDER")
			{
				Constants.Instance.coinsData.AddCoins(1000000);
				Constants.Instance.coinsData.SaveCoinsData();
			}
		}
		GUILayout.Space (2);
	}
}
