/*
 * Tests the encrypted prefs wrapper: with Fetch off, it stores a string, an int and a float under
 * fixed keys and saves them; with Fetch on, it reads each one back and prints its value.
 */
using UnityEngine;
using EncryptedPlayerPrefs;


public class Test : MonoBehaviour 
{
	

	public bool Fetch;
	// Use this for initialization
	void Start () 
	{
		Prefs.Init();

		Prefs.Init();



		if(!Fetch)
		{
			Prefs.SetString("StringKey","In the end");
			Prefs.SetInt("IntKey",534);
			Prefs.SetFloat("FloatKey",14.678f);
			
			Prefs.Save();
			
		}else
		{

			string Data;


			// A false return from a getter means the stored value failed its check, so a tampered
			// message is printed instead.
			if(Prefs.GetString("StringKey",out Data))
			{
				print("String : " + Data);
			}else
			{
				print("String Tampered");
			}

			int IntData;
			if(Prefs.GetInt("IntKey",out IntData)) 
			{
				print("Int : " + IntData);
			}else
			{
				 print("Int Tampered");
			}

			float FloatData;

			if(Prefs.GetFloat("FloatKey",out FloatData))
			{
				print("Float : " + FloatData);
			}else
			{
				print("Float Tampered");
			}

		}


	}
	private string outData;

	// Update is called once per frame
	void Update () 
	{
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0,0,Screen.width,Screen.height),outData);
	}
}
