/*
 * Runs a ground slam: DoAttack plays the attack animation, resets and activates this object and
 * disables player control; Update grows it until it deactivates and hands control back, and each
 * collider it touches gets a ground-energy damage message.
 */
using UnityEngine;

public class GroundEnergySlam : MonoBehaviour {
	
	public Vector3 IdealLocalScale ;
	
	Transform myTransform ;
	
	public PlayerController plrController ;
	
	float scaleValue;
	public float zScale ;
	
	void Start () {
		myTransform = transform ;
		// Deactivating here triggers OnDisable, so the object stays hidden and silent until
		// DoAttack.
		gameObject.SetActive(false) ;
	}
	
	
	void OnEnable()
	{
        audio.Play() ;	
	}
	
	void OnDisable()
	{
		audio.Stop();
	}
	
	void Update () 
    {
        scaleValue += Time.deltaTime * 10f * PlayerController.relativeTimeFactor; // virtually unaffected by relative time
		myTransform.localScale = new Vector3(scaleValue,scaleValue,zScale) ;	
		
		// Starting from a scale of 1 at factor 1, growth reaches 30 after about 2.9 seconds of
		// frame time.
		if(scaleValue > 30f)
		{
            gameObject.SetActive(false);
            plrController.enabled = true;
            if (PlayerController.relativeTimeFactor == 1f) 
            {
               
                TimeScaleEventManager.instance.SetTimeScale(1f);
            }
		}

	}
	
	public void DoAttack()
	{
        if (PlayerController.relativeTimeFactor == 1f)
        {
            plrController.mainObjHdl.animtionLink.CrossFade("attack05");
            
        }
        else
        {
            plrController.mainObjHdl.animtionLink.Play("attack05");
            
        }
	    myTransform.localPosition = Vector3.up * 5.706582f;
        myTransform.localScale = IdealLocalScale;//Time indepandent
        scaleValue = IdealLocalScale.x;
        plrController.enabled = false;

		gameObject.SetActive(true) ;
        // Time is slowed to half 0.4 seconds in, and restored to 1 on finish, only when
        // relativeTimeFactor is 1.
        if (PlayerController.relativeTimeFactor == 1f)
        {
            Invoke("SlowTime", 0.4f);
        }
	}
	
	void SlowTime()
	{
        TimeScaleEventManager.instance.SetTimeScale(0.5f);
	}
	
	void OnTriggerEnter(Collider c)
	{
		GameObject go = c.gameObject ;
		DamageManager dm = new DamageManager(myTransform.position,go.transform.position,DamageManager.DamageType.GROUNDENERGY) ;
		
		go.SendMessage("AquireDamage",dm,SendMessageOptions.RequireReceiver) ;
	}
	
	
	
}
