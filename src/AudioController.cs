/*
 * Keeps this object's audio pitch equal to Time.timeScale by listening to the shared time-scale
 * event while it is enabled.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	void OnEnable()
	{
		TimeScaleEventManager.instance.timeScaleChanged+= timeScaleChanged;
	}
	
	void OnDisable()
	{
		TimeScaleEventManager.instance.timeScaleChanged-= timeScaleChanged;
	}
	
	void OnDestroy()
	{
		TimeScaleEventManager.instance.timeScaleChanged-= timeScaleChanged;
	}
	
	void timeScaleChanged()
	{
		audio.pitch = Time.timeScale;
	}
}
