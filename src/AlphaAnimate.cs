/*
 * Pulses MyMaterial's alpha every frame between MinAlpha and 1. With MinAlpha 0.2, PingPong runs
 * from 0 to 0.8, and adding MinAlpha shifts that to 0.2 to 1.
 */
using UnityEngine;

public class AlphaAnimate : MonoBehaviour {
    public float MinAlpha = .2f;
    public Material MyMaterial;
    public float Speed = 1;

	// Update is called once per frame
	void Update () {
        Color Data = MyMaterial.color;
        Data.a = Mathf.PingPong(Time.time * Speed, 1 - MinAlpha) + MinAlpha;
        MyMaterial.color = Data;
	}
}
