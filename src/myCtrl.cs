/*
 * Moves one walker of a queue along numbered "line" objects and handles what it touches. Update
 * decides each frame between WAIT and GO from the walker's queue index (waitTime) and then steers
 * it, and the collision callbacks all funnel into OnTrigger. OnTrigger advances nextNo, reacts to
 * goals, enemies and arijigoku, and calls dstry. dstry renumbers the remaining "ari" walkers
 * through changeMyNo. The shared game script is reached by SendMessage, and the walkers coordinate
 * through set1stNextLine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class myCtrl : MonoBehaviour
{
	/// <summary>
	/// Highest line index this walker may head for, refreshed from mainScript.maxLine while
	/// waitTime is not negative.
	/// </summary>
	public int maxNo;
	public int nextNo;
	/// <summary>
	/// Line index the queue leader (waitTime 0) last aimed at, received through set1stNextLine.
	/// </summary>
	public int nextNo1st;
	public Vector3 nextPos;
	/// <summary>
	/// State codes run 0 to 7; they are reassigned in Start because field initialisation before
	/// Start is not relied on.
	/// </summary>
	public int INIT;
	public int GO;
	public int NEXT;
	public int WAIT;
	public int JIGOKU;
	public int BERO;
	public int END;
	public int GOAL;
	public int state;
	public float lastDsts;
	/// <summary>
	/// Queue index of this walker: 0 is the leader, and each later walker stays walkSpace lines
	/// further back.
	/// </summary>
	public float waitTime;
	public float spd;
	public GameObject script;
	public GameObject haPos;
	public GameObject lookat;
	public GameObject houkou;
	public GameObject nextObj;
	public GameObject nearJigokuObj;
	public GameObject body;
	public GameObject parStar;
	public GameObject deadObj;
	public float ariMatTimer;
	public bool ariMatFlg;
	public main mainScript;
	public walk bodyScript;
	public int walkSpace;
	public bool flgGoal1st;

	/// <summary>
	/// INIT is never set here, so it is still 0 and state starts at 0.
	/// </summary>
	public myCtrl()
	{
		GO = 1;
		NEXT = 2;
		WAIT = 3;
		JIGOKU = 4;
		BERO = 5;
		END = 6;
		GOAL = 7;
		state = INIT;
	}

	public virtual void Start()
	{
		INIT = 0;
		GO = 1;
		NEXT = 2;
		WAIT = 3;
		JIGOKU = 4;
		BERO = 5;
		END = 6;
		GOAL = 7;
		flgGoal1st = false;
		lastDsts = 999;
		// Starting at -1 and adding one per "ari" object gives count minus one, e.g. three walkers
		// give 2.
		waitTime = -1;
		walkSpace = 5;
		GameObject[] tmpAri = GameObject.FindGameObjectsWithTag("ari");
		foreach (GameObject ua in tmpAri)
		{
			waitTime += 1;
		}
		script = GameObject.Find("gameScript");
		haPos = transform.Find("houkouCenter/haPos").gameObject;
		lookat = transform.Find("houkouCenter/haPos/lookat").gameObject;
		body = transform.Find("body").gameObject;
		houkou = transform.Find("houkouCenter").gameObject;
		mainScript = (main)script.GetComponent(typeof(main));
		bodyScript = (walk)body.GetComponent(typeof(walk));
		spd = 1.75f;
		nextNo1st = 0;
		init();
	}

	public virtual void init()
	{
		setState(INIT);
		body.renderer.enabled = true;
	}

	public virtual void Update()
	{
		if (waitTime >= 0)
		{
			maxNo = mainScript.maxLine;
			nextObj = GameObject.Find("line" + nextNo);
			if (nextObj)
			{
				nextObj.collider.enabled = true;
			}
		}
		// With maxNo 20, waitTime 2 and walkSpace 5, the walker waits once nextNo reaches 10.
		if (nextNo >= maxNo - waitTime * walkSpace)
		{
			setState(WAIT);
			bodyScript.flgAni = false;
			// After goGoal, a waiting walker is sent straight to suGoal instead.
			if (flgGoal1st)
			{
				nextObj = GameObject.Find("suGoal");
				nextPos = nextObj.transform.position;
				setState(GO);
			}
		}
		else
		{
			setState(GO);
			bodyScript.flgAni = true;
		}
		// setState cannot leave BERO or GOAL, so those states survive the WAIT/GO choice above.
		if (state == WAIT) return;
		if (state == NEXT)
		{
			setNextPos(true);
		}
		else if (state == GO || state == JIGOKU || state == GOAL)
		{
			// A follower whose line is still inside the leader's spacing only turns toward its
			// line without moving.
			if (waitTime > 0 && nextNo1st - waitTime * walkSpace < nextNo && state == GO)
			{
				if (nextObj) nextPos = nextObj.transform.position; else return;
				houkou.transform.LookAt(nextObj.transform);
				Vector3 houkouAngles = houkou.transform.eulerAngles;
				// LookAt points the forward axis at the target; adding 180 degrees turns it to
				// face the other way.
				houkouAngles.y += 180;
				houkou.transform.eulerAngles = houkouAngles;
			}
			else
			{
				float dsts = Vector3.Distance(transform.position, nextPos);
				lastDsts = dsts;
				// Angle from this walker to nextPos in the x-z plane, measured from +z.
				float beta = Mathf.Atan2(nextPos.x - transform.position.x, nextPos.z - transform.position.z);
				if (beta < -Mathf.PI) beta += Mathf.PI * 2;
				if (beta > Mathf.PI) beta -= Mathf.PI * 2;
				// The walker always moves along haPos minus lookat, so steering means rotating
				// houkou until that vector points at nextPos.
				Vector3 vec = haPos.transform.position - lookat.transform.position;
				float beta2 = Mathf.Atan2(vec.x, vec.z);
				// The heading error is wrapped into the range -PI to PI so the turn takes the
				// shorter side.
				float def = beta2 - beta;
				if (def < -Mathf.PI) def += Mathf.PI * 2;
				if (def > Mathf.PI) def -= Mathf.PI * 2;
				houkou.transform.Rotate(new Vector3(0, -def * Time.deltaTime * spd * 800, 0));
				transform.position = transform.position + vec * Time.deltaTime * spd;
				Vector3 bodyPos = body.transform.position;
				// Body height follows depth, e.g. z of 2 gives y of -52.
				bodyPos.y = -transform.position.z - 50;
				body.transform.position = bodyPos;
				// Coming within 0.5 of a remembered arijigoku kills the walker.
				if (nearJigokuObj && Vector3.Distance(transform.position, nearJigokuObj.transform.position) < 0.5f)
				{
					dstry("enemy");
				}
				// In GOAL the walker shrinks each frame and is removed once within 0.3 of suGoal.
				if (state == GOAL) if (dsts < 0.3f) Destroy(gameObject); else transform.localScale = transform.localScale - transform.localScale * Time.deltaTime;
			}
		}
		else if (state == BERO) if (GameObject.Find("frogberosaki")) transform.position = GameObject.Find("frogberosaki").transform.position; else dstry("enemy");
	}

	/// <summary>
	/// All four trigger and collision callbacks forward to OnTrigger, so a stay event reruns the
	/// same checks every frame.
	/// </summary>
	public virtual void OnTriggerEnter(Collider col)
	{
		OnTrigger(col);
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		OnTrigger(col.gameObject.collider);
	}

	public virtual void OnTriggerStay(Collider col)
	{
		OnTrigger(col);
	}

	public virtual void OnCollisionStay(Collision col)
	{
		OnTrigger(col.gameObject.collider);
	}

	public virtual void OnTrigger(Collider col)
	{
		if (state == BERO || state == GOAL) return;
		if (col.gameObject.name == "suGoal" && state != GOAL)
		{
			col.gameObject.SendMessage("openFusuma");
			script.SendMessage("plusScore");
			dstry("goal");
		}
		else if (col.gameObject.tag == "enemy" || col.gameObject.tag == "hari" || col.gameObject.name == "bero")
		{
			dstry("enemy");
		}
		else
		{
			if (col.gameObject.tag == "arijigoku")
			{
				// Arijigoku objects narrower than 0.5 are ignored.
				if (col.gameObject.tag == "arijigoku") if (col.gameObject.transform.localScale.x < 0.5f) return;
				nearJigokuObj = col.gameObject;
				setNextPos(false);
			}
			else if (col.gameObject.name == "line" + nextNo && state != WAIT)
			{
				// Only the last walker deletes lines, walkSpace*6 behind it, e.g. line10 when
				// nextNo is 40 and walkSpace is 5.
				if (name == "ari" + mainScript.getLastAri())
				{
					GameObject oldLine = GameObject.Find("line" + (nextNo - walkSpace * 6));
					if (oldLine)
					{
						// The renaming keeps Find from returning the line before the end-of-frame
						// Destroy removes it.
						oldLine.name = "del";
						oldLine.tag = "del";
						Destroy(oldLine);
					}
				}
				// At maxNo the walker stops and reports the stop only if it was moving.
				if (nextNo < maxNo)
				{
					col.gameObject.transform.Find("line/cube").renderer.enabled = false;
					nextNo++;
					setNextPos(true);
				}
				else
				{
					if (state == GO) script.SendMessage("stopedAri");
					setState(WAIT);
				}
			}
			else if (col.gameObject.tag == "help")
			{
				// Help objects need names of at least seven characters, since Substring(7) throws
				// on shorter ones.
				string hNo = col.gameObject.name.Substring(7);
				GameObject objDel = GameObject.Find("help" + hNo);
				if (objDel) objDel.name = "del";
				Destroy(objDel);
				col.enabled = false;
				script.SendMessageUpwards("getHelp", col.gameObject);
				script.SendMessageUpwards("setNextNo", nextNo);
			}
			else if (col.gameObject.name == "frogbero" || col.gameObject.name == "frogberosaki")
			{
				// Every "frog" object is told, and the walker enters BERO, where it follows the
				// frogberosaki object.
				foreach (GameObject frogObj in GameObject.FindGameObjectsWithTag("frog")) frogObj.SendMessage("getCat");
				setState(BERO);
			}
		}
	}

	public virtual void setMaxNo(int n)
	{
		maxNo = n;
	}

	/// <summary>
	/// flg true targets line nextNo; flg false targets the remembered arijigoku.
	/// </summary>
	public virtual void setNextPos(bool flg)
	{
		lastDsts = 999;
		if (flg)
		{
			GameObject[] tmpAri = GameObject.FindGameObjectsWithTag("ari");
			// The leader broadcasts its line index so followers can hold their spacing.
			if (waitTime == 0)
			{
				foreach (GameObject ua in tmpAri)
				{
					ua.SendMessageUpwards("set1stNextLine", nextNo);
				}
			}
			if (GameObject.Find("line" + nextNo))
			{
				nextObj = GameObject.Find("line" + nextNo);
				nextObj.collider.enabled = true;
				setState(GO);
			}
			else stopAri();
		}
		else
		{
			nextObj = nearJigokuObj;
			setState(GO);
		}
		if (nextObj) nextPos = nextObj.transform.position;
	}

	public virtual void setMaxToNow()
	{
		nextNo = maxNo;
		stopAri();
	}

	public virtual void goGoal()
	{
		flgGoal1st = true;
	}

	public virtual void stopAri()
	{
		script.SendMessage("stopedAri");
	}

	/// <summary>
	/// After a 0.1-second delay, searches downward from n for the highest line that still exists;
	/// if none exists nextNo stays n.
	/// </summary>
	public virtual System.Collections.IEnumerator setNextNo(int n)
	{
		yield return new WaitForSeconds(0.1f);
		nextNo = n;
		for (int tmpCnt = nextNo; tmpCnt >= 0; tmpCnt--) if (GameObject.Find("line" + tmpCnt))
		{
			nextNo = tmpCnt;
			nextObj = GameObject.Find("line" + nextNo);
			nextObj.collider.enabled = true;
			nextPos = nextObj.transform.position;
			break;
		}
		// A nextNo beyond maxNo reports a stop instead of moving.
		if (nextNo <= maxNo) setState(GO); else stopAri();
	}

	/// <summary>
	/// Runs at most once per walker because the END check returns early on later calls.
	/// </summary>
	public virtual void dstry(string txt)
	{
		if (state == END) return;
		setState(END);
		// The walker is renamed and retagged before the others are renumbered, so the "ari" search
		// below skips it and the queue indexes close the gap. The corpse takes the old name.
		string myName = name;
		name = "del";
		tag = "del";
		script.SendMessage("plusAri");
		int tmpCnt = 0;
		// Survivors are numbered 0 upward in search order, so one of them becomes the new leader.
		foreach (GameObject ari in GameObject.FindGameObjectsWithTag("ari"))
		{
			ari.SendMessageUpwards("changeMyNo", tmpCnt);
			tmpCnt++;
		}
		// An enemy death leaves a corpse using this walker's body material and clears every "buki"
		// object.
		if (txt == "enemy")
		{
			GameObject corpse = (GameObject)Instantiate(deadObj);
			corpse.name = "dead" + myName;
			corpse.transform.Find("body").renderer.sharedMaterial = transform.Find("body").renderer.sharedMaterial;
			corpse.transform.position = transform.position;
			mainScript.delWithTag("buki");
		}
		else if (txt == "goal")
		{
			// A goal death keeps the object alive; goalAni runs it into suGoal, and Update
			// destroys it on arrival.
			goalAni();
			return;
		}
		Destroy(gameObject);
	}

	public virtual void goalAni()
	{
		spd = 3;
		setState(GOAL);
		nextPos = GameObject.Find("suGoal").transform.position;
	}

	public virtual void changeMyNo(int n)
	{
		waitTime = n;
	}

	public virtual void set1stNextLine(int n)
	{
		if (waitTime == 0) return;
		nextNo1st = n;
	}

	/// <summary>
	/// BERO and GOAL are final for setState; setStateKyose bypasses this check.
	/// </summary>
	public virtual void setState(int n)
	{
		if (state == BERO || state == GOAL) return;
		state = n;
	}

	public virtual void setStateKyose(int n)
	{
		state = n;
	}
}
