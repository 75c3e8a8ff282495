/*
 * Grows its uniform scale from 0 to 1 at 0.1 per second, waits 10 s, shrinks back, waits again,
 * and repeats, starting after a random delay of up to 10 s. Crossing 0.5 upward spawns a body
 * object, and crossing back tells that body to scale down.
 */
using UnityEngine;
using System.Collections;

public class arijigoku : MonoBehaviour {
	public int INIT = 0;		//初期状態
	public int GOZOOM   = 1;	//巨大化中
	public int SIZEOK   = 2;	//小さくなる
	public int END      = 3;	//終了
	public int WAIT   = 4;		//待機中
	public int state;			//現在の状態
	public float sz;			//現在のサイズ
	public GameObject jigokuBodyPre;//巨大化通知
	public GameObject jigokuBodyObj;
	public GameObject suStart;	//開始フラグ親
	public GameObject suGoal;	//終了フラグ親
	public int cntKappo = 0;
	// Use this for initialization
	public IEnumerator Start () {
		suStart = GameObject.Find("suStart");
		suGoal = GameObject.Find("suGoal");
		INIT = 0;GOZOOM = 1;SIZEOK = 2;END = 3;WAIT = 4;
		cntKappo = 0;
		yield return new WaitForSeconds (Random.value * 10);
		goZoom ();
	}
	
	// Update is called once per frame
	void Update () {
		if(state == GOZOOM) setSize(Time.deltaTime * 0.1f);
		else if(state == SIZEOK) setSize(Time.deltaTime * -0.1f);
	}
	//サイズ設定
	public void setSize(float n){
		sz = this.transform.localScale.x;
		sz += n;
		// cntKappo goes 0 to 1 to 2 and back to 0 at size zero, so each crossing fires once per
		// cycle.
		if(sz >= 0.5f && cntKappo == 0){
			cntKappo = 1;
			jigokuBodyObj = (GameObject)Instantiate(jigokuBodyPre,this.transform.position,this.transform.rotation);
		  	jigokuBodyObj.name = "body" + this.name;
		}else if(sz < 0.5f && cntKappo == 1){
			cntKappo = 2;
			jigokuBodyObj.SendMessage("scaleDown");		
		}
		// StartCoroutine runs wait up to its first yield at once, so the state becomes WAIT
		// immediately and Update stops resizing.
		if(sz > 1){sz = 1;StartCoroutine(wait ());}
		else if(sz < 0){sz = 0;cntKappo = 0;StartCoroutine(wait ());}
		this.transform.localScale = new Vector3(sz,sz,sz);
	}
	//状態チェンジ
	public IEnumerator wait(){
		int bk = state;
		state = WAIT;
		yield return new WaitForSeconds (10);
		if(bk == GOZOOM) state = SIZEOK;
		else if(bk == SIZEOK) state = GOZOOM;
	}
	public void goZoom(){
		state = GOZOOM;
	}
	void Main (){}
}
