/*
 * Sweeps the frog's head back and forth, casts a ray along the floor plane, and when an "ari"
 * object is hit it shoots a tongue. The tongue stretches out to the target's distance and then
 * pulls back. Update switches between INIT (scanning), NOBI (extending) and NOBIEND (retracting).
 * The tongue is spawned from beroPre and destroyed when it is fully retracted.
 */
using UnityEngine;

[System.Serializable]
public class frog : MonoBehaviour {
public int INIT;
public int GETARI;
public int NOBI;
public int NOBIEND;
public int state;
public float pm;
public GameObject head;
public GameObject beroPre;
public GameObject bero;
public float tagetDistance;

public virtual void Start () {
	INIT=0;
	GETARI=1;
	NOBI=2;
	NOBIEND=3;
	state=INIT;
	pm=1;
	tagetDistance=0;
	
	head = transform.Find("head").gameObject;
}

public virtual void Update () {
	if(state==INIT)
	{
		float headYaw = head.transform.localEulerAngles.y;
		
		// Turns the head 10 degrees per second, with pm as the direction sign.
		headYaw+=pm*Time.deltaTime*10;
		
		// localEulerAngles gives 0–360, so 350 becomes -10 here and the ±30 limits work on signed
		// angles.
		if(headYaw>180) { headYaw-=360; }
		
		if(headYaw > 30)
		{
			headYaw=30;
			pm=-pm;
		}
		else if(headYaw < -30)
		{
			headYaw=-30;
			pm=-pm;
		}
		
		Vector3 headAngles = head.transform.localEulerAngles;
		headAngles.y = headYaw;
		head.transform.localEulerAngles = headAngles;
		
		RaycastHit hit;
		Vector3 rayDir=head.transform.position-transform.Find("head/ray").position;
		
		Vector3 rayOrigin = head.transform.position;
		// The ray starts at floor height and points from the "head/ray" child toward the head,
		// reaching 100 units.
		rayOrigin.y = 0;
		
		Debug.DrawRay(rayOrigin,rayDir*100,Color.green);
		
		if(Physics.Raycast(rayOrigin,rayDir,out hit,100)){
			if(hit.collider.gameObject.tag=="ari"){
				bero=(GameObject)Instantiate(beroPre,head.transform.position,head.transform.rotation);
				var bpos = bero.transform.position;
				bpos.y = 0;
				bero.transform.position = bpos;
				tagetDistance=Vector3.Distance(head.transform.position,hit.collider.gameObject.transform.position);
				bero.name="frogBero";
				
				state=NOBI;
			}
		}

	} // if(state==INIT)
	else if(state==NOBI)
	{
		float berotyuu=bero.transform.Find("bero").transform.localScale.z;
		// Grows at five times the target distance per second, so it reaches full length in 0.2 s.
		// The tip is kept at the end by placing it at -length.
		berotyuu+=Time.deltaTime*tagetDistance*5;
		
		if(berotyuu>=tagetDistance){
			berotyuu=tagetDistance;  state=NOBIEND;
		}
		
		var scaleS = bero.transform.Find("bero").transform.localScale;
		scaleS.z = berotyuu;
		bero.transform.Find("bero").transform.localScale = scaleS;

		var posP = bero.transform.Find("frogberosaki").transform.localPosition;
		posP.z = -berotyuu;
		bero.transform.Find("frogberosaki").transform.localPosition = posP;
	}
	else if(state==NOBIEND)
	{
		float berotyuu=bero.transform.Find("bero").transform.localScale.z;
		// Retracts at twice the distance per second, taking 0.5 s. The tongue is destroyed at zero
		// and the frog goes back to scanning.
		berotyuu-=Time.deltaTime*tagetDistance*2;
		
		if(berotyuu<=0){
			berotyuu=0;   state=INIT;

			bero.name= "del";
			bero.tag = "del";
			Destroy(bero);

		}else{
		var scaleS = bero.transform.Find("bero").transform.localScale;
		scaleS.z = berotyuu;
		bero.transform.Find("bero").transform.localScale = scaleS;

		var posP = bero.transform.Find("frogberosaki").transform.localPosition;
		posP.z = -berotyuu;
		bero.transform.Find("frogberosaki").transform.localPosition = posP;
		
	}
	}
}
}
