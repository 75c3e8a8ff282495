/*
 * Walks a '>'-separated path through a nested hash (XMLNode), and steers one creature along
 * numbered "line" markers. In ariCtrl, Update runs a state machine: NEXT picks a target through
 * setNextPos, GO and JIGOKU turn and move toward nextPos, WAIT idles, and BERO follows the
 * frogberosaki object. Trigger contacts advance the marker number, retarget toward a large
 * arijigoku object, or end in dstry. Progress is reported to the "gameScript" object through
 * SendMessage, and other objects retarget the creature by calling setMaxNo, setNextNo and
 * setMaxToNow.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class XMLNodeList : UnityScript.Lang.Array {};

[System.Serializable]
public class XMLNode : Boo.Lang.Hash
{
	public XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList;
	}		

	public XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}
	
	public string GetValue(string path)
	{
		return GetObject(path) as string;
	}

	/// <summary>
	/// A component that yields an Array makes the next component an integer index into it. For
	/// example, "a&gt;0&gt;b" reads this["a"] as a list, takes item 0 as the current node, then
	/// returns that node's "b". Any other value ends the walk at once and is returned, even if
	/// components remain.
	/// </summary>
	private object GetObject(string path)
	{
		string[] pathComponents = path.Split('>');
		XMLNode node = this;
		XMLNodeList list = null;
		bool list_node_required = false;

		object rsvalue = null;

		for (int i=0; i<pathComponents.Length; ++i)
		{
			if (list_node_required == true)
			{
				object next_node = list[UnityScript.Lang.UnityBuiltins.parseInt(pathComponents[i])];
				node = (XMLNode)next_node;
				rsvalue = next_node;
				list_node_required = false;
			} 
			else 
			{
				rsvalue = node[pathComponents[i]];
				if (rsvalue is UnityScript.Lang.Array)
				{
					list_node_required = true;
					list = (XMLNodeList)rsvalue;
					continue;
				}
									
				// Only reached when a non-list value stops the walk early; the log compares the
				// requested path with the prefix actually used.
				if (i != pathComponents.Length - 1)
				{
					string path_so_far = string.Empty;
					for (int j=0;j<=i;++j)
						path_so_far += ">" + pathComponents[j];
					Debug.Log("xml path search truncated. Wanted: " + path + " got: " + path_so_far);
				}
				return rsvalue;
			}
		}
		return (list_node_required == true) ? (object)list : node;
	}
}

public class ariCtrl : MonoBehaviour {
	//ダンゴ虫制御スクリプト
	public int maxNo = 0;		//ゴール番号の最大数
	public int nextNo = 0;		//次の目標線位置の番号
	public Vector3 nextPos;		//次の目標線位置
	public int INIT = 0;		//初期状態
	public int GO   = 1;		//進んでいる状態
	public int NEXT = 2;		//つぎへ行くように差分
	public int WAIT = 3;		//ゴールで待っている状態	
	public int JIGOKU = 4;		//地獄に逃げている状態	
	public int BERO = 5;		//蛙に食われる状態	
	public int END  = 6;		//終了
	public int state;			//現在の状態
	public float lastDsts;		//前の距離
	public float waitTime;		//待機時間
	public float spd;			//速度
	public GameObject script;	//制御スクリプト
	public GameObject haPos;	//頭の位置
	public GameObject lookat;	//見ている方向
	public GameObject nextObj;	//ゴール場所のゲームオブジェクト
	public GameObject nearJigokuObj;	//最も近い地獄オブジェクト
	public GameObject body;		//子のボディ部分
	public GameObject parStar;	//ポイント獲得演出	
	public Material ariMat;		//今のマテリアル
	public Material ariMat2;	//交互して表示するマテリアル
	public float    ariMatTimer;//ティマー
	public bool     ariMatFlg;	//表示フラグ
	void Start(){
		//初期化
		INIT = 0;GO = 1;NEXT = 2;WAIT = 3;JIGOKU = 4;BERO = 5;
		lastDsts = 999;
		// The start delay comes from the object's name parsed from the fourth character on, so
		// "xyz12" would wait 12 seconds.
		waitTime = UnityScript.Lang.UnityBuiltins.parseInt(this.name.Substring(3));
		script = GameObject.Find("gameScript");
		haPos = this.transform.Find("haPos").gameObject;
		lookat = this.transform.Find("haPos/lookat").gameObject;
		body = this.transform.Find("body").gameObject;
		spd = 1;
		ariMatFlg = true;
		StartCoroutine(init());
	}
	public IEnumerator init(){
		state = INIT;
		yield return new WaitForSeconds (waitTime);
		if(state == INIT) state = NEXT;   
		body.renderer.enabled = true;
	}
	// Update is called once per frame
	void Update () {
		print ("state = " + state);
		if(state == WAIT) return;
		if(state == NEXT){
			setNextPos (true);
		}
		else if(state == GO || state == JIGOKU){	//Goalに向かっての処理
			float d = Vector3.Distance(this.transform.position,nextPos);
			lastDsts = d;
			float myAngC = Mathf.Atan2(nextPos.x - this.transform.position.x,nextPos.z - this.transform.position.z);
			if(myAngC < -Mathf.PI)myAngC += Mathf.PI * 2;
			if(myAngC >  Mathf.PI)myAngC -= Mathf.PI * 2;

			//ゴールへの角度計算-----------------
			Vector3 lookDif = haPos.transform.position - lookat.transform.position;
			float myAngD = Mathf.Atan2(lookDif.x,lookDif.z);
			// Atan2(x, z) gives a heading about the Y axis; myAngE is the signed gap between the
			// facing (haPos minus lookat) and the heading to nextPos, wrapped into [-π, π] so the
			// turn goes the shorter way.
			float myAngE = myAngD - myAngC;
			if(myAngE < -Mathf.PI)myAngE += Mathf.PI * 2;
			if(myAngE >  Mathf.PI)myAngE -= Mathf.PI * 2;
			// The turn is proportional to the gap. The forward step that follows uses lookDif
			// unnormalised, so speed scales with the haPos-to-lookat distance.
			this.transform.Rotate(new Vector3(0,-myAngE * Time.deltaTime * spd * 500,0));
			
			//前進------------------------------
			this.transform.position += lookDif * Time.deltaTime * spd;
			//地獄と交信していた場合-------------------------------------------------
			if(nearJigokuObj){
				if(Vector3.Distance(this.transform.position,nearJigokuObj.transform.position) < 0.5){
					dstry ();
				}
			}
			//目の形を変える----------------
			ariMatTimer += Time.deltaTime;
			if(ariMatTimer > 0.1f){
				// Subtracting the timer from itself resets it to zero, so the material alternates
				// roughly every 0.1 s.
				ariMatTimer -= ariMatTimer;
				ariMatFlg = (ariMatFlg == true) ? false : true;
				body.renderer.sharedMaterial = (ariMatFlg == true) ? ariMat : ariMat2;
			}
		}
		else if(state == BERO){
			if(GameObject.Find("frogberosaki")){
				this.transform.position = GameObject.Find("frogberosaki").transform.position;
			}else{
				dstry ();
			}
		}
	}
	//OnTriggerEnter(接触時処理)
	void OnTriggerEnter(Collider col){
		if(state == BERO) return;
		OnTrigger(col);
	}
	//OnTriggerStay(接触中処理)
	void OnTriggerStay(Collider col){
		if(state == BERO) return;
		OnTrigger(col);
	}
	public void OnTrigger(Collider col){
		// The enter and stay handlers both route here, so these checks repeat on every frame of an
		// overlap.
		if(state == BERO || state == END) return;
		if(col.gameObject.name == "suGoal"){
			script.SendMessage("plusScore");
			Instantiate(parStar,col.gameObject.transform.position,Quaternion.identity);
			dstry ();
		}
		else if(col.gameObject.tag == "enemy" || col.gameObject.name == "bero" )	//敵
		{
			dstry ();
		}
		else if(col.gameObject.tag == "arijigoku"){
			if(col.gameObject.tag == "arijigoku"){
				// Objects scaled under 0.5 on x are ignored; larger ones become the target through
				// setNextPos(false).
				if(col.gameObject.transform.localScale.x < 0.5f){
					return;
				}
			}
			nearJigokuObj = col.gameObject;
			setNextPos(false);
		}
		else if(col.gameObject.name == "line" + nextNo.ToString() && state != WAIT)	//目標線に到達したか
		{
			// Below maxNo, the creature hides the marker's line/cube child and moves on. At maxNo
			// it waits, and stopedAri is sent only when leaving GO.
			if(nextNo < maxNo){
				col.gameObject.transform.Find("line/cube").renderer.enabled = false;
				nextNo++;
				setNextPos(true);
			}
			else{
				if(state == GO) script.SendMessage("stopedAri");
				state = WAIT;
			}
		}else if(col.gameObject.tag == "help"){	//助ける子
			string hNo = col.gameObject.name.Substring(7);
			GameObject obj = GameObject.Find("help" + hNo);
			// The object is renamed before Destroy because Destroy takes effect only at frame end,
			// and Find could still return it meanwhile.
			obj.name = "del";
			Destroy(obj);
			col.enabled = false;
			script.SendMessageUpwards("getHelp",col.gameObject);
			script.SendMessageUpwards("setNextNo",nextNo);
		}
		else if(col.gameObject.name == "frogbero"  || col.gameObject.name == "frogberosaki"){	//食われる
			state = BERO;
		}
	}
	//ゴール位置の更新
	public IEnumerator setMaxNo(int n){	
		maxNo = n;
		waitTime = UnityScript.Lang.UnityBuiltins.parseInt(this.name.Substring(3));
		// While INIT, the pending init coroutine switches to NEXT itself, so only maxNo and
		// waitTime change.
		if(state == INIT) yield break;
		yield return new WaitForSeconds (waitTime);
		state = NEXT;
	}
	public void setNextPos(bool flg){
		lastDsts = 999;
		if(flg){
			//通路が無い地点ならnextNoが対象の状態になるまですすめる
			bool match = false;
			// Markers below y = -1 are skipped by raising nextNo until a marker above that height
			// is found, or none exists.
			if(GameObject.Find ("line" + nextNo)){
				if(GameObject.Find ("line" + nextNo).transform.position.y < -1) match = true;
			}
			while(match){
				nextNo++;
				match = false;
				if(GameObject.Find ("line" + nextNo)){
					if(GameObject.Find ("line" + nextNo).transform.position.y < -1) match = true;
				}
			}
			//次の目標線ゲームオブジェクトを取得
			if(GameObject.Find ("line" + nextNo)){
				nextObj = GameObject.Find ("line" + nextNo);
				state = GO;
			}else{
				stopAri ();
			}
		}
		else{
			//次の目標線ゲームオブジェクトを取得
			nextObj = nearJigokuObj;
			state = GO;
		}
		//次の目標線位置を取得
		if(nextObj) nextPos = nextObj.transform.position;
	}
	//帰り道で次に行く場所を指定
	public void setMaxToNow(){
		nextNo = maxNo;
		stopAri ();
	}	
	//目標をだめという指示がきたとき
	public void stopAri(){
		state = WAIT;
		script.SendMessage("stopedAri");
	}
	//次に行く指示が来た場合
	public IEnumerator setNextNo(int n){
		yield return new WaitForSeconds (0.1f);

		// After a 0.1 s delay, the loop searches downward from n for an existing marker. With
		// line5 and line4 gone and line3 present, n = 5 gives nextNo 3; if none is found, nextNo
		// stays n.
		nextNo = n;
		//nearJigokuObjからゴールにいくように修正
		for (int i = nextNo;i >= 0;i--){
			if(GameObject.Find ("line" + i)){
				
				nextNo = i;
				
				nextObj = GameObject.Find ("line" + nextNo);

				nextPos = nextObj.transform.position;
				break;
			}
		}
		if(nextNo <= maxNo){
			state = GO;
		}else{
			 stopAri ();
		}
	}
	//蛙か地獄に食われる時の破棄
	public void dstry(){
		// The END guard means plusAri is sent only once, even if several contacts call this before
		// removal.
		if(state == END) return;
		script.SendMessage("plusAri");
		this.name = "del";
		this.tag = "del";
		state = END;
		Destroy(this.gameObject);
	}

	void Main (){}
}
