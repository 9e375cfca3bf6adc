/*
 * Moves a CharacterController along a jump arc while it is airborne. Horizontal motion comes from
 * direction. Each frame the vertical speed is UpSpeedMax scaled by FallBackCurve, evaluated at the
 * fraction of maxUpTime that has passed since Start.
 */
using UnityEngine;

public class CurveTheory  : MonoBehaviour {
    public AnimationCurve FallBackCurve; 
    public CharacterController characterContrlr;
    public Transform Dest;
    float TimeJumpStarted; 
    public Vector3 direction;
    public float maxUpTime=2;
    public float UpSpeedMax=2; 

	// Use this for initialization
	void Start () {
		TimeJumpStarted = Time.time;

        Dest.position = transform.position + direction * maxUpTime;
        print(transform.position + "," + Dest.position);
	}

	void Update () {
        if (!characterContrlr.isGrounded)
        {
            float TimeElapsed = Time.time - TimeJumpStarted;
            float Ratio = TimeElapsed / maxUpTime;
            print(TimeElapsed);

            float CurUpDirection = UpSpeedMax;
            // Past the halfway point the vertical speed turns downward. With maxUpTime 2, at 1.5 s
            // the ratio is 0.75, so y becomes minus UpSpeedMax times the curve value at 0.75.
            if (Ratio > .5f)
            {
                CurUpDirection *= -1;
            }

            float factor = FallBackCurve.Evaluate(Ratio);
            direction.y = factor * CurUpDirection;
            characterContrlr.Move(direction * Time.deltaTime);
        }
	}
}
