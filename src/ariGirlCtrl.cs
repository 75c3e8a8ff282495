/*
 * Drives a walker around the "route" markers in a closed loop. Start faces it along the line from
 * route0 to its position and sets NEXT. From then on, Update alternates between setNextPos, which
 * fetches the current marker and switches to GO, and turning toward and moving to that marker.
 * Each contact with the expected marker advances the number and returns to NEXT.
 */
using UnityEngine;

public class ariGirlCtrl : MonoBehaviour {
	public int maxNo = 0;		//ゴール番号の最大数
	public int nextNo = 0;		//次の目標線位置の番号
	public Vector3 nextPos;		//次の目標線位置
	public int INIT = 0;		//初期状態
	public int GO   = 1;		//進んでいる状態
	public int NEXT = 2;		//つぎへ行くように差分
	public int WAIT = 3;		//ゴールで待っている状態	
	public int JIGOKU = 4;		//地獄に逃げている状態	
	public int state;			//現在の状態
	public float waitTime;		//待機時間
	public float spd;			//速度
	public GameObject script;	//制御スクリプト
	public GameObject haPos;	//頭の位置
	public GameObject lookat;	//見ている方向
	public GameObject nextObj;	//ゴール場所のゲームオブジェクト
	public GameObject body;		//子のボディ部分
	public Material ariMat;		//今のマテリアル
	public Material ariMat2;	//交互して表示するマテリアル
	public float    ariMatTimer;//ティマー
	public bool     ariMatFlg;	//表示フラグ
	// Use this for initialization
	void Start(){
		//初期化
		INIT = 0;GO = 1;NEXT = 2;WAIT = 3;JIGOKU = 4;
		haPos = this.transform.Find("haPos").gameObject;
		lookat = this.transform.Find("haPos/lookat").gameObject;
		body = this.transform.Find("body").gameObject;
		spd = 1;
		ariMatFlg = true;
		init ();
	}
	public void init(){
		state = NEXT;
		this.transform.Find("body").renderer.enabled = true;
		Vector3 startPoint = GameObject.Find("route0").transform.position;
		// The yaw is the heading from route0 to the walker, converted to degrees, so it starts
		// facing away from route0.
		float myAngC = Mathf.Atan2(this.transform.position.x - startPoint.x,this.transform.position.z - startPoint.z) * Mathf.Rad2Deg;
		
		Vector3 ang = this.transform.eulerAngles;
		ang.y = myAngC;
		this.transform.eulerAngles = ang;
	}
	// Update is called once per frame
	void Update () {
		if(state == WAIT) return;
		if(state == NEXT){
			setNextPos ();
		}
		else if(state == GO || state == JIGOKU){	//Goalに向かっての処理
			float myAngC = Mathf.Atan2(nextPos.x - this.transform.position.x,nextPos.z - this.transform.position.z);
			if(myAngC < -Mathf.PI)myAngC += Mathf.PI * 2;
			if(myAngC >  Mathf.PI)myAngC -= Mathf.PI * 2;
			
			//ゴールへの角度計算-----------------
			Vector3 lookDif = haPos.transform.position - lookat.transform.position;
			float myAngD = Mathf.Atan2(lookDif.x,lookDif.z);
			float myAngE = myAngD - myAngC;
			if(myAngE < -Mathf.PI)myAngE += Mathf.PI * 2;
			if(myAngE >  Mathf.PI)myAngE -= Mathf.PI * 2;
			// The turn gain is 200 here, which gives a gentler turn than a gain of 500.
			this.transform.Rotate(new Vector3(0,-myAngE * Time.deltaTime * spd * 200,0));
			
			//前進------------------------------
			this.transform.position += lookDif * Time.deltaTime * spd;
			
			//目の形を変える----------------
			ariMatTimer += Time.deltaTime;
			if(ariMatTimer > 0.1f){
				ariMatTimer -= ariMatTimer;
				ariMatFlg = (ariMatFlg == true) ? false : true;
				body.renderer.sharedMaterial = (ariMatFlg == true) ? ariMat : ariMat2;
			}
		}
	}
	//OnTriggerEnter(接触時処理)
	void OnTriggerEnter(Collider col){
		OnTrigger(col);
	}
	//OnTriggerStay(接触中処理)
	void OnTriggerStay(Collider col){
		OnTrigger(col);
	}
	public void OnTrigger(Collider col){
		if(col.gameObject.name == "route" + nextNo){
			// The marker number wraps after maxNo; with maxNo 3 it runs 0, 1, 2, 3, 0.
			nextNo = (nextNo + 1) % (maxNo + 1);
			state = NEXT;
		}
	}
	//ゴール位置の更新
	public void setMaxNo(int n){
		maxNo = n;
		// While INIT, the request is ignored apart from storing maxNo; otherwise the walker
		// re-fetches its target.
		if(state == INIT) return;
		state = NEXT;
	}
	//次に行く指示が来た場合
	public void setNextNo(int n){
		nextNo = n;
	}
	public void setNextPos(){
		nextObj = GameObject.Find("route" + nextNo);
		nextPos = nextObj.transform.position;
		state = GO;
	}
	void Main (){}
}
