/*
 * Holds weapon settings editable in the inspector; TextureTilingFactor sets how often the beam
 * texture repeats.
 */
using UnityEngine;

[System.Serializable]
public class WeaponProperty 
{
	public float DelayBetweenFire,Power,TextureTilingFactor,width;
    public AudioClip audioClip;

}
