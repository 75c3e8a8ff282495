/*
 * Pulses the z scale of the "bero" child between 0.2 and 1 at 10 units per second. The first pulse
 * starts after a random delay of up to 5 s.
 */
using UnityEngine;
using System.Collections;
//蟻が食っているアクション
public class ariKui : MonoBehaviour {
	public int INIT = 0;
	public int GO = 1;
	public int state;
	public int pm;
	public GameObject bero;
	// Use this for initialization
	public IEnumerator Start () {
		INIT = 0;
		GO   = 1;
		state = INIT;
		pm = 10;
		bero = this.transform.Find("bero").gameObject;
		yield return new WaitForSeconds (Random.value * 5);
		state = GO;
	}
	
	// Update is called once per frame
	void Update () {
		if(state == GO){
			float ss = bero.transform.localScale.z;
			ss += Time.deltaTime * pm;
			if(ss > 1){
				ss = 1;
				pm = -pm;
			}
			else if(ss < 0.2f){
				ss = 0.2f;
				pm = -pm;	
				// At the low end the state is set to INIT for 5 s, which pauses Update.
				StartCoroutine(wait ());
			}
			Vector3 scale = bero.transform.localScale;scale.z = ss;bero.transform.localScale = scale;
		}
	}
	public IEnumerator wait(){
		state = INIT;
		yield return new WaitForSeconds (5);
		state = GO;
	}
	void Main (){}
}
