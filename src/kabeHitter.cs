/*
 * Moves this object toward the touchPoint object in 0.25-unit steps, all within a single frame. It
 * stops within 0.5 units of the target, or when a short ray ahead hits an object tagged block or
 * arikui. Each step is passed to main.line1to2 on gameScript, and the child named body gets a y
 * derived from this object's z.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

/*
kabeHitter.js
系：プレイヤー系

プレイヤーの挙動制御。
主に移動、壁衝突時のスライディングの制御。
最適な移動地点までのスライディングの設計はgameScript.jsのline1to2()。
*/
[System.Serializable]
public class kabeHitter : MonoBehaviour
{
	public GameObject touchPosObj;
	public GameObject body;
	public main mainScript;

	public virtual void Start()
	{
		touchPosObj = GameObject.Find("touchPoint");
		mainScript = (main)GameObject.Find("gameScript").GetComponent(typeof(main));
		body = this.transform.Find("body").gameObject;

		Vector3 bodyPos = body.transform.position;
		// y is set to -z - 50, e.g. z 2 gives y -52; line1to2 repeats this after each step.
		bodyPos.y = -this.transform.position.z - 50;
		body.transform.position = bodyPos;
	}

	public virtual void Update()
	{
		Vector3 myPos = this.transform.position;
		// Clamping to x ±5.75 and z -9.75 to 6.75 happens only at frame start, so the loop below
		// can step past these bounds until the next frame.
		myPos.x = Mathf.Clamp(this.transform.position.x, -5.75f, 5.75f);
		this.transform.position = myPos;
		myPos = this.transform.position;
		myPos.z = Mathf.Clamp(this.transform.position.z, -9.75f, 6.75f);
		this.transform.position = myPos;

		Vector3 pos = touchPosObj.transform.position;
	
		this.transform.LookAt(touchPosObj.transform);
		RaycastHit hit = default(RaycastHit);
		this.rigidbody.velocity = Vector3.zero;
		bool flg = true;

		// Example: moving from z 0 toward a target at z 2, the loop takes six steps and stops at z
		// 1.5, where the distance is exactly 0.5.
		while(Vector3.Distance(this.transform.position, pos) > 0.5f && flg != false)
		{
			Vector3 tmpPos = this.transform.Find("houkou").position;
			float rr = Mathf.Atan2(pos.x - this.transform.position.x, pos.z - this.transform.position.z);
					
			Debug.DrawRay(this.transform.position, tmpPos - this.transform.position, Color.green);
			// The houkou child turns with this object, so the 0.5-unit ray points along the
			// heading set by LookAt.
			if(Physics.Raycast(this.transform.position, tmpPos - this.transform.position ,out hit,0.5f))
			{
				if(hit.collider.gameObject.tag == "block" || hit.collider.gameObject.tag == "arikui")
				{
					flg = false;
				}else{

					line1to2(rr);
				}
			}else{

				line1to2(rr);
			}
			
		}
	}


	public virtual void line1to2(float rr)
	{
		Vector3 myPos = this.transform.position;
		myPos.x += Mathf.Sin(rr) * 0.25f;
		this.transform.position = myPos;
		myPos = this.transform.position;
		myPos.z += Mathf.Cos(rr) * 0.25f;
		this.transform.position = myPos;
		
		Vector3 bodyPos = body.transform.position;
		bodyPos.y = -this.transform.position.z - 50;
		body.transform.position = bodyPos;
		// main receives each step's position flattened to y 0.
		mainScript.line1to2(new Vector3(this.transform.position.x,0,this.transform.position.z));
	
	}	

	public virtual void Main()
	{
	}
	
}
