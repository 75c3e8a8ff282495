/*
 * Drives an enemy that follows a numbered chain of objects named "route"+n, sweeps a fan of
 * raycasts for objects tagged "ari", and lunges at one with a physics push when it is seen. While
 * it slides after the lunge it drops numbered marker objects, then walks back along them
 * newest-first, destroying each one it reaches, and finally resumes the route. Update runs a state
 * machine over the int fields INIT to RETURN. The trigger callbacks move the route and marker
 * targets forward, and find, findAni1 and delReturnLine change state and manage the markers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyCtrlDash : MonoBehaviour {
    public int maxNo= 0  ;
    public int nextNo= 0 ;
    public int routeMinNo= 0  ;
    public int routeMaxNo= 0 ;
    public Vector3 nextPos;
    public int INIT= 0  ;
    public int GO= 1;
    public int NEXT= 2 ;
    public int WAIT= 3  ;
    public int JIGOKU= 4 ;
    public int RETURN= 5 ;
    /// <summary>
    /// Holds one of INIT, GO, NEXT, WAIT, JIGOKU or RETURN; init puts it in NEXT, so the first
    /// Update picks a route target.
    /// </summary>
    public int state= 0    ;
    public float waitTime= 0  ;
    public float spd;
    public GameObject script;
    public GameObject haPos;
    public GameObject lookat;
    public GameObject houkou;
    public GameObject nextObj;
    public GameObject body;
    public Material ariMat;
    public Material ariMat2;
    public float ariMatTimer;
    public bool ariMatFlg;
    public GameObject foundPlayer;
    public GameObject pos0;
    public GameObject pos5p;
    public GameObject pos10p;
    public GameObject pos15p;
    public GameObject pos20p;
    public GameObject pos25p;
    public GameObject pos30p;
    public GameObject pos35p;
    public GameObject pos40p;
    public GameObject pos45p;
    public GameObject pos90p;
    public GameObject pos5m;
    public GameObject pos10m;
    public GameObject pos15m;
    public GameObject pos20m;
    public GameObject pos25m;
    public GameObject pos30m;
    public GameObject pos35m;
    public GameObject pos40m;
    public GameObject pos45m;
    public GameObject pos90m;
    /// <summary>
    /// The 19 scan targets, ordered from the "45" child down to the "-45" child, with the "0" child
    /// at index 9; find returns an index into this array.
    /// </summary>
    public UnityScript.Lang.Array findPos;
    public GameObject bikkuriObj;

    public float notFoundTime;
    /// <summary>
    /// Index of the newest marker, which is named this.name + "_returnLine" + index; during RETURN
    /// it is the marker being walked to.
    /// </summary>
    public int cntReturn;
    public GameObject returnObj;
    public GameObject lastReturnObj;
    public int findHoukou;

    public virtual void  Start ()
    {
    		INIT= 0;
    		GO= 1;
    		NEXT= 2;
    		WAIT= 3;
    		JIGOKU= 4;

    		haPos = transform.Find("houkouCenter/haPos").gameObject;
    		lookat = transform.Find("houkouCenter/haPos/lookat").gameObject;
    		body = transform.Find("body").gameObject;
    		houkou = transform.Find("houkouCenter").gameObject;

    		pos90p = transform.Find("houkouCenter/90/houkou").gameObject;
    		pos90m = transform.Find("houkouCenter/-90/houkou").gameObject;
    		pos0 = transform.Find("houkouCenter/0/houkou").gameObject;
    		pos5p = transform.Find("houkouCenter/5/houkou").gameObject;
    		pos10p = transform.Find("houkouCenter/10/houkou").gameObject;
    		pos15p = transform.Find("houkouCenter/15/houkou").gameObject;
    		pos20p = transform.Find("houkouCenter/20/houkou").gameObject;
    		pos25p = transform.Find("houkouCenter/25/houkou").gameObject;
    		pos30p = transform.Find("houkouCenter/30/houkou").gameObject;
    		pos35p = transform.Find("houkouCenter/35/houkou").gameObject;
    		pos40p = transform.Find("houkouCenter/40/houkou").gameObject;
    		pos45p = transform.Find("houkouCenter/45/houkou").gameObject;
    		pos5m = transform.Find("houkouCenter/-5/houkou").gameObject;
    		pos10m = transform.Find("houkouCenter/-10/houkou").gameObject;
    		pos15m = transform.Find("houkouCenter/-15/houkou").gameObject;
    		pos20m = transform.Find("houkouCenter/-20/houkou").gameObject;
    		pos25m = transform.Find("houkouCenter/-25/houkou").gameObject;
    		pos30m = transform.Find("houkouCenter/-30/houkou").gameObject;
    		pos35m = transform.Find("houkouCenter/-35/houkou").gameObject;
    		pos40m = transform.Find("houkouCenter/-40/houkou").gameObject;
    		pos45m = transform.Find("houkouCenter/-45/houkou").gameObject;
    		// The 90 and -90 children are looked up but left out of this array, so they are never
    		// scanned.
    		findPos = new UnityScript.Lang.Array(new object[]{pos45p, pos40p, pos35p, pos30p, pos25p, pos20p, pos15p, pos10p, pos5p,
    		           pos0, pos5m, pos10m, pos15m, pos20m, pos25m, pos30m, pos35m, pos40m, pos45m});

    		spd = 0.5f;
    		ariMatFlg = true;
    		notFoundTime = 0;
    		cntReturn = 0;

    		init();
    }

	public virtual void  init ()
    {
     
    state= NEXT;
    
	body.renderer.enabled = true;
    
    }
    
    
	public virtual void  Update ()
    {
		// WAIT is set by findAni1 while its timed sequence runs, and this return halts all
		// movement until it sets JIGOKU.
		if(state==WAIT){return;}
    
    	if (state == NEXT){
    		setNextPos();
    	}else if(state == GO || state == RETURN){
    		var wasGo = state == GO;
    		findHoukou = find();
    		// While walking the route, any sighting stops movement for this frame. While
    		// returning, the enemy keeps moving even after find has started a new lunge.
    		if (findHoukou >=0 && wasGo) {return;}
    		
    		// Bearing to the target, measured from +z toward +x, then wrapped into [-π, π].
    		var myAngC= Mathf.Atan2(nextPos.x -transform.position.x,nextPos.z- transform.position.z );
    		
    		if(!(myAngC >= -Mathf.PI)) myAngC += Mathf.PI*2;
    		if(!(myAngC <= Mathf.PI)) myAngC -= Mathf.PI*2;
    
    		var houkouV3= haPos.transform.position-lookat.transform.position;
    		var myAngD= Mathf.Atan2(houkouV3.x,houkouV3.z);
    		// Signed turn still needed, wrapped so the enemy turns the short way. Rotate takes
    		// degrees, so with myAngE = 0.1, spd = 0.5 and a 0.02 s frame, houkou turns by -0.5
    		// degrees.
    		var myAngE= myAngD-myAngC;
    		if(!(myAngE >= -Mathf.PI)) myAngE += Mathf.PI*2;
    		if(!(myAngE <= Mathf.PI)) myAngE -= Mathf.PI*2;
    
    		houkou.transform.Rotate(new Vector3(0, - myAngE*Time.deltaTime*spd*500,0));
    
    		// Speed scales with the distance between haPos and lookat, because the raw offset is
    		// used without normalizing.
    		transform.position += houkouV3 * Time.deltaTime * spd;
    
    		// The body's height follows depth: at z = 10, body y becomes -60.
    		var bodyY= -(transform.position.z )-50;
    		Vector3 bodyPos = body.transform.position;
    		bodyPos.y = bodyY;
    		body.transform.position = bodyPos;

    		ariMatTimer += Time.deltaTime;
    		if (ariMatTimer>0.1f){
    			// Subtracting the timer from itself resets it to zero every time 0.1 s have
    			// passed.
    			ariMatTimer -= ariMatTimer;
    			ariMatFlg = !ariMatFlg;
    		}
		}else if (state == JIGOKU) {
			if(lastReturnObj){
				// Drops a new marker each time the sliding enemy is more than 2 units from the
				// last one, leaving a trail it can follow back.
				if(!(Vector3.Distance(transform.position,lastReturnObj.transform.position)<=2)){
    				cntReturn += 1;
    				lastReturnObj = (GameObject)Instantiate(returnObj, transform.position, Quaternion.identity);
    				lastReturnObj.name = this.name+ "_returnLine"+ cntReturn;
    				lastReturnObj.tag = "enemyreturnline";
				}
			}
			// Distance from the zero vector is the speed; below 1 the slide is over, so the enemy
			// stops, becomes a trigger again and walks back toward the newest marker at triple
			// speed.
			if(!(Vector3.Distance(rigidbody.velocity,Vector3.zero)>=1)){
				rigidbody.velocity = Vector3.zero;
				collider.isTrigger = true;
				spd = 1.5f;
				nextObj = GameObject.Find( this.name+ "_returnLine"+ cntReturn);
				nextPos = nextObj.transform.position;
				state = RETURN;
			}
		}
  }
    
    
	public virtual void  OnTriggerEnter (Collider col) {
     OnTrigger(col);
    }
    
	public virtual void  OnTriggerStay (Collider col) {
     OnTrigger(col);
    }

	public virtual void  OnTrigger (Collider col)
    {
      if (state == RETURN) {
	      if (col.gameObject.name == this.name+ "_returnLine" + cntReturn) {
      		// The object is renamed before Destroy because Destroy only takes effect at the end of
      		// the frame. Without the rename, GameObject.Find could still return it.
      		col.gameObject.name = "del";
      		col.gameObject.tag = "del";
      		Destroy(col.gameObject);

			cntReturn -= 1;
			// Markers are followed newest-first down to index 0. After index 0, the speed goes
			// back to 0.5 and setNextPos puts the enemy back on its route in GO.
			if (cntReturn >= 0) {
				nextObj = GameObject.Find(this.name+ "_returnLine"+ cntReturn);
				nextPos = nextObj.transform.position;
			} else {
				cntReturn = 0;
				spd = 0.5f;
				setNextPos();
			}      		
      	} 

      } else if(col.gameObject.name =="route"+ nextNo && state == GO){
      		nextNo ++;
      		// Wraps the route index: with routeMinNo 1 and routeMaxNo 3, reaching route3 makes
      		// nextNo 4, which wraps to 1.
      		if(nextNo>routeMaxNo){nextNo=routeMinNo;}
      		state = NEXT;

      
		}
}
    
	public virtual void  setMaxNo (int n)
    {
     
    	maxNo=n;
    	// In INIT only the value is stored; in any other state the route target is picked again on
    	// the next Update.
    	if(state==INIT){return;}
    	state=NEXT;
    
    
    }
    
	public virtual void  setNextNo (int n)
    {
     
     nextNo=n;
    
    }
    
	public virtual void  setMinNo (int n)
    {
     
     routeMinNo=n;
    
    }
    
	public virtual void  setLastNo (int n)
    {
     
     routeMaxNo=n;
    
    }
    
	public virtual void  setNextPos ()
    {
     
    	nextObj= GameObject.Find("route"+ nextNo);
    	nextPos= nextObj.transform.position;
    	// Expects a "route"+nextNo object to exist; its position is copied once, so a later move
    	// of that object is not followed.
    	state=GO;
    
    }

	public virtual int find(){
	    RaycastHit hit;
	    var returnNo = -1;
	    var fundFlg = false;

	    // Every ray is cast even after a hit, so the returned index is the last matching
	    // direction, and each matching ray triggers the state action below.
	    for (var i =0; i<findPos.length; i++){
	    	var gl = findPos[i] as GameObject;
	    	var findVec = gl.transform.position - transform.position;
			Debug.DrawRay(transform.position, findVec, Color.yellow);
	    	// Rays go from the enemy toward each scan target and reach at most 10 units.
	    	if(Physics.Raycast(transform.position, findVec, out hit, 10)){
	    		if(hit.collider.gameObject.tag == "ari") {
					foundPlayer = hit.collider.gameObject;
					fundFlg = true;
	    			returnNo = i;
	    			if(state == GO){
	    				findAni0();
	    			}else if(state == RETURN){
	    				delReturnLine();
	    				StartCoroutine(findAni1());
	    			}
	    			notFoundTime = 0;
	    		}
	    	}
	    }
		return returnNo;
	}

	public virtual void findAni0(){
		// Starting at -1 makes findAni1's increment create marker 0 at the spot where the enemy
		// saw the target.
		cntReturn = -1;
		StartCoroutine(findAni1());
	}

	public virtual IEnumerator findAni1(){
    	cntReturn += 1;
    	lastReturnObj = (GameObject)Instantiate(returnObj, transform.position, Quaternion.identity);
    	lastReturnObj.name = this.name+ "_returnLine"+ cntReturn;
    	lastReturnObj.tag = "enemyreturnline";
		// Shows the marker at the enemy, then at the found object, each 0.25 s apart. Then the
		// collider becomes solid and the enemy is pushed along the sighted ray, with force equal
		// to 25 times the offset to that scan target. After 0.2 s it enters JIGOKU.
		state = WAIT;
    	Instantiate(bikkuriObj, transform.position, Quaternion.identity);
    	yield return new WaitForSeconds(0.25f);
		if(foundPlayer) Instantiate(bikkuriObj, foundPlayer.transform.position, Quaternion.identity);
    	yield return new WaitForSeconds(0.25f);
    	
    	collider.isTrigger = false;
    	// By this point Update has stored find's result in findHoukou, which picks the scan
    	// direction for the push.
    	var lkat = findPos[findHoukou] as GameObject;
    	rigidbody.AddForce((lkat.transform.position - transform.position)*25);
    	yield return new WaitForSeconds(0.2f);
   		state = JIGOKU;
  	}

	public virtual void delReturnLine(){
		// Used when the target is seen again while returning. It keeps markers up to the new index
		// and destroys this enemy's newer ones, and findAni1 then recreates a marker at the
		// following index.
		cntReturn -= 1;
    	lastReturnObj = GameObject.Find( this.name+ "_returnLine"+ cntReturn);

		var returnLines = GameObject.FindGameObjectsWithTag("enemyreturnline");
		string nameSplit;
		string[] nameAry;

		foreach (GameObject returnLine in returnLines){
			nameSplit = returnLine.name;
			nameAry = nameSplit.Split('_');
			if(nameAry[0] == this.name){
				// The name splits on '_' into the enemy name and "returnLineN"; Substring(10)
				// strips "returnLine", so "enemy1_returnLine3" yields 3.
				if(int.Parse(nameAry[1].Substring(10)) > cntReturn){
      				returnLine.name = "del";
      				returnLine.tag = "del";
      				Destroy(returnLine);
				}
			}
		}
	}
}
