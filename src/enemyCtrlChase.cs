/*
 * Drives an enemy that walks a loop of scene objects named "route" plus a number, scans ahead with
 * a fan of raycasts, and on hitting an object tagged "ari" pauses and then chases it. Update runs
 * a small state machine held in state; setNextPos, find and the findAni coroutine change that
 * state, while the trigger callbacks advance the route index or consume return markers. During a
 * chase the enemy drops numbered marker objects behind it. After three seconds without a sighting
 * it walks back along them from newest to oldest, destroying each, then resumes its route at the
 * unchanged nextNo.
 */
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using System.Collections;
using UnityEngine;

[Serializable]
public class enemyCtrlChase : MonoBehaviour
{
	public int maxNo;
	public int nextNo;
	public int routeMinNo;
	public int routeMaxNo;
	public Vector3 nextPos;
	/// <summary>
	/// INIT to RETURN are the state codes compared against state. The constructor never assigns
	/// INIT, so INIT and the first value of state are both 0.
	/// </summary>
	public int INIT;
	public int GO;
	public int NEXT;
	public int WAIT;
	public int JIGOKU;
	public int RETURN;
	public int state;
	public float waitTime;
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
	/// Holds the 19 direction markers from +45 down to -45 in steps of 5, scanned in this order by
	/// find; index 9 is the 0 marker.
	/// </summary>
	public Array findPos;
	public GameObject bikkuriObj;
	/// <summary>
	/// Seconds since the last sighting during a chase; once it passes 3 the enemy switches to
	/// RETURN.
	/// </summary>
	public float notFoundTime;
	/// <summary>
	/// Number suffix of the newest return marker; the markers are numbered 0 up to cntReturn.
	/// </summary>
	public int cntReturn;
	public GameObject returnObj;
	public GameObject lastReturnObj;
	
	public enemyCtrlChase()
	{
		GO = 1;
		NEXT = 2;
		WAIT = 3;
		JIGOKU = 4;
		RETURN = 5;
		state = INIT;
	}
	
	public virtual void Start()
	{
		INIT = 0;
		GO = 1;
		NEXT = 2;
		WAIT = 3;
		JIGOKU = 4;
		this.haPos = this.transform.Find("houkouCenter/haPos").gameObject;
		this.lookat = this.transform.Find("houkouCenter/haPos/lookat").gameObject;
		this.body = this.transform.Find("body").gameObject;
		this.houkou = this.transform.Find("houkouCenter").gameObject;
		this.pos90p = this.transform.Find("houkouCenter/90/houkou").gameObject;
		this.pos90m = this.transform.Find("houkouCenter/-90/houkou").gameObject;
		this.pos0 = this.transform.Find("houkouCenter/0/houkou").gameObject;
		this.pos5p = this.transform.Find("houkouCenter/5/houkou").gameObject;
		this.pos10p = this.transform.Find("houkouCenter/10/houkou").gameObject;
		this.pos15p = this.transform.Find("houkouCenter/15/houkou").gameObject;
		this.pos20p = this.transform.Find("houkouCenter/20/houkou").gameObject;
		this.pos25p = this.transform.Find("houkouCenter/25/houkou").gameObject;
		this.pos30p = this.transform.Find("houkouCenter/30/houkou").gameObject;
		this.pos35p = this.transform.Find("houkouCenter/35/houkou").gameObject;
		this.pos40p = this.transform.Find("houkouCenter/40/houkou").gameObject;
		this.pos45p = this.transform.Find("houkouCenter/45/houkou").gameObject;
		this.pos5m = this.transform.Find("houkouCenter/-5/houkou").gameObject;
		this.pos10m = this.transform.Find("houkouCenter/-10/houkou").gameObject;
		this.pos15m = this.transform.Find("houkouCenter/-15/houkou").gameObject;
		this.pos20m = this.transform.Find("houkouCenter/-20/houkou").gameObject;
		this.pos25m = this.transform.Find("houkouCenter/-25/houkou").gameObject;
		this.pos30m = this.transform.Find("houkouCenter/-30/houkou").gameObject;
		this.pos35m = this.transform.Find("houkouCenter/-35/houkou").gameObject;
		this.pos40m = this.transform.Find("houkouCenter/-40/houkou").gameObject;
		this.pos45m = this.transform.Find("houkouCenter/-45/houkou").gameObject;
		this.findPos = new Array(
			new object[]{
				this.pos45p, 
				this.pos40p, 
				this.pos35p, 
				this.pos30p, 
				this.pos25p, 
				this.pos20p, 
				this.pos15p, 
				this.pos10p, 
				this.pos5p, 
				this.pos0, 
				this.pos5m, 
				this.pos10m, 
				this.pos15m, 
				this.pos20m, 
				this.pos25m, 
				this.pos30m, 
				this.pos35m, 
				this.pos40m, 
				this.pos45m}
		);
		this.spd = 0.5f;
		this.ariMatFlg = true;
		this.notFoundTime = 0;
		this.cntReturn = 0;
		this.init();
	}
	
	public virtual void init()
	{
		this.state = NEXT;
		this.body.GetComponent<Renderer>().enabled = true;
	}
	
	public virtual void Update()
	{
		// Velocity is zeroed every frame so physics never carries the enemy; all motion comes from
		// the position change below.
		this.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if (this.state == WAIT)
		{
			return;
		}
		else
		{
			if (this.state == NEXT)
			{
				this.setNextPos();
				return;
			}
			else
			{
				if (this.state == GO || this.state == JIGOKU || this.state == RETURN)
				{
					// find may itself start findAni, which sets WAIT before returning, so the
					// check below ends this frame on a first sighting.
					int findNo = this.find();
					if (findNo >= 0 && this.state == WAIT)
					{
						return;
					}
					if (this.state == JIGOKU || this.state == RETURN)
					{
						if (findNo == -1)
						{
							this.notFoundTime += Time.deltaTime;
							// At 60 frames per second this is about 180 frames without a hit.
							// nextObj becomes the newest marker, so the walk back starts at the
							// end of the trail.
							if (this.notFoundTime > 3)
							{
								this.nextObj = GameObject.Find(this.name + "_returnLine" + this.cntReturn);
								this.nextPos = this.nextObj.transform.position;
								this.state = RETURN;
								this.spd = 1.5f;
							}
						}
						else
						{
							this.nextPos = this.foundPlayer.transform.position;
							this.state = JIGOKU;
							this.spd = 1;
						}
						if (this.state == JIGOKU)
						{
							// A new marker is placed whenever the enemy is more than 2 units from
							// the last one, forming a trail that RETURN follows in reverse.
							if (Vector3.Distance(this.transform.position, this.lastReturnObj.transform.position) > 2)
							{
								this.cntReturn++;
								this.lastReturnObj = (GameObject) Instantiate(this.returnObj, this.transform.position, Quaternion.identity);
								this.lastReturnObj.name = this.name + "_returnLine" + this.cntReturn;
								this.lastReturnObj.tag = "enemyreturnline";
							}
						}
					}
					// While the target is seen the enemy keeps steering even when closer than 0.5
					// units. Otherwise it stops within 0.5 of nextPos and waits for a trigger.
					if (findNo != -1 || Vector3.Distance(this.transform.position, this.nextPos) >= 0.5f)
					{
						// Target yaw in radians, measured from +z toward +x.
						float myAngC = Mathf.Atan2(this.nextPos.x - this.transform.position.x, this.nextPos.z - this.transform.position.z);
						if (myAngC < -Mathf.PI)
						{
							myAngC += Mathf.PI * 2;
						}
						if (myAngC > Mathf.PI)
						{
							myAngC -= Mathf.PI * 2;
						}
						// Current facing runs from lookat toward haPos. This vector is not
						// normalised, so its length also sets the step size below.
						Vector3 lookDif = this.haPos.transform.position - this.lookat.transform.position;
						float myAngD = Mathf.Atan2(lookDif.x, lookDif.z);
						// The difference is wrapped into -π..π so the turn takes the shorter side.
						// For example, facing 170° with a target of -170° gives 340°, which wraps
						// to -20°.
						float myAngE = myAngD - myAngC;
						if (myAngE < -Mathf.PI)
						{
							myAngE += Mathf.PI * 2;
						}
						if (myAngE > Mathf.PI)
						{
							myAngE -= Mathf.PI * 2;
						}
						// This is a proportional turn, and Rotate takes degrees. A 0.5 rad error
						// at spd 1 and deltaTime 0.02 turns the pivot by -8 degrees this frame.
						this.houkou.transform.Rotate(new Vector3(0f, -myAngE * Time.deltaTime * this.spd * 800f, 0f));
						this.transform.position += lookDif * Time.deltaTime * this.spd;
						Vector3 bodyPos = this.body.transform.position;
						// The body's y is derived from the enemy's z: z = 10 gives y = -60.
						bodyPos.y = -this.transform.position.z - 50f;
						this.body.transform.position = bodyPos;
						this.ariMatTimer += Time.deltaTime;
						// ariMatFlg flips about every 0.1 seconds while moving, and the timer
						// drops back to zero.
						if (this.ariMatTimer > 0.1f)
						{
							this.ariMatTimer -= this.ariMatTimer;
							this.ariMatFlg = !this.ariMatFlg;
						}
					}
				}
				return;
			}
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		// Both enter and stay go to OnTrigger, so an object already overlapping when state or
		// nextNo changes still counts.
		this.OnTrigger(col);
	}
	
	public virtual void OnTriggerStay(Collider col)
	{
		this.OnTrigger(col);
	}
	
	public virtual void OnTrigger(Collider col)
	{
		if (this.state == RETURN)
		{
			// Only the marker carrying the current number counts, so markers are consumed strictly
			// from newest to oldest.
			if (col.gameObject.name == this.name + "_returnLine" + this.cntReturn)
			{
				// Destroy takes effect at the end of the frame, so the renaming and retagging keep
				// name and tag lookups from returning this marker in the meantime.
				col.gameObject.name = "del";
				col.gameObject.tag = "del";
				Destroy(col.gameObject);
				this.cntReturn--;
				// A cntReturn of -1 means marker 0 was consumed, so the enemy returns to its route
				// speed and target.
				if (this.cntReturn >= 0)
				{
					this.lastReturnObj = this.nextObj = GameObject.Find(this.name + "_returnLine" + this.cntReturn);
					this.nextPos = this.nextObj.transform.position;
				}
				else
				{
					this.spd = 0.5f;
					this.setNextPos();
				}
			}
		}
		else
		{
			if (col.gameObject.name == "route" + this.nextNo && this.state == GO)
			{
				this.nextNo++;
				// For example, with min 3 and max 5, touching route5 makes nextNo 6, which wraps
				// to 3.
				if (this.nextNo > this.routeMaxNo)
				{
					this.nextNo = this.routeMinNo;
				}
				this.state = NEXT;
			}
		}
	}
	
	public virtual void setMaxNo(int n)
	{
		this.maxNo = n;
		// Before Start the state is INIT and only the number is stored. Afterwards NEXT makes
		// Update pick its route target again.
		if (this.state == INIT)
		{
			return;
		}
		this.state = NEXT;
	}
	
	public virtual void setNextNo(int n)
	{
		this.nextNo = n;
	}
	
	public virtual void setMinNo(int n)
	{
		this.routeMinNo = n;
	}
	
	public virtual void setLastNo(int n)
	{
		this.routeMaxNo = n;
	}
	
	public virtual void setNextPos()
	{
		// Called from Update in NEXT and after the last return marker. Switching to GO makes
		// Update steer toward this object's position.
		this.nextObj = GameObject.Find("route" + this.nextNo);
		this.nextPos = this.nextObj.transform.position;
		this.state = GO;
	}
	
	public virtual int find()
	{
		int i = 0;
		RaycastHit raycastHit = default(RaycastHit);
		int result = -1;
		// Every direction is cast on each call, so result is the last matching index, and
		// foundPlayer and nextPos follow that last hit.
		while (i < this.findPos.length)
		{
			GameObject findObj = (GameObject) this.findPos[i];
			Vector3 findVec = findObj.transform.position - this.transform.position;
			Debug.DrawRay(this.transform.position, findVec, Color.yellow);
			// A hit within 10 units counts only if the first collider struck is tagged "ari", so
			// anything in between blocks sight.
			if (Physics.Raycast(this.transform.position, findVec, out raycastHit, 10f) && raycastHit.collider.gameObject.tag == "ari")
			{
				this.foundPlayer = raycastHit.collider.gameObject;
				this.nextPos = this.foundPlayer.transform.position;
				result = i;
				// Runs only in GO, because the coroutine sets WAIT as soon as it starts, so later
				// hits in this loop and in later frames do not start it again.
				if (this.state == GO)
				{
					this.StartCoroutine(this.findAni());
				}
				this.notFoundTime = 0;
			}
			i++;
		}
		return result;
	}
	
	/// <summary>
	/// Runs on a first sighting: the enemy waits 0.5 s in two steps, then enters JIGOKU at speed 1.
	/// Marker 0 is dropped where the chase begins, and bikkuriObj is spawned at the enemy and then,
	/// if it still exists, at the found object.
	/// </summary>
	public virtual IEnumerator findAni()
	{
		this.state = WAIT;
		this.cntReturn = 0;
		this.lastReturnObj = (GameObject) Instantiate(this.returnObj, this.transform.position, Quaternion.identity);
		this.lastReturnObj.name = this.name + "_returnLine" + this.cntReturn;
		this.lastReturnObj.tag = "enemyreturnline";
		Instantiate(this.bikkuriObj, this.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.25f);
		if (this.foundPlayer)
		{
			Instantiate(this.bikkuriObj, this.foundPlayer.transform.position, Quaternion.identity);
		}
		yield return new WaitForSeconds(0.25f);
		this.spd = 1;
		this.state = JIGOKU;
	}
	
	/// <summary>
	/// Has no body, and nothing in this class calls it.
	/// </summary>
	public virtual void Main()
	{
	}
	
}
