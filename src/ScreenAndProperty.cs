/*
 * Serializable record of a screen's name, its target position and its attached script.
 */
using UnityEngine;
using System;
[Serializable]
public class ScreenAndProperty  {
    public string ScreenName;
    public Vector3 TargetLocation;
    public MonoBehaviour AttachedScript;	
}
