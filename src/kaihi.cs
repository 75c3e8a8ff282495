/*
 * Plans a path to the object named goal within a single call to Start, walking this object in
 * steps of hanare and recording each position. When a one-unit ray toward the goal hits a block or
 * arikui, it sweeps 24 child probe points in one direction and steps toward the first one whose
 * ray is clear. On reaching the goal it sends every recorded point to gameScript as line1to2 and
 * then sends kaihiOk; after more than 100 points it sends kaihiNg instead. Either way it then
 * destroys itself.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

/* kaihi.js
  移動後のプレイヤーキャラの位置を割り出すために、
  障害物回避して逆レイを飛ばしながら目的地にたどり着く。

  ●使用：
  refObj.Instantiateする時に、コンポーネント割り当てて使う。
  ●系：移動系
*/

[Serializable]
public class kaihi : MonoBehaviour
{
	public GameObject goalObj;
	public GameObject pos0;
	public GameObject pos30;
	public GameObject pos60;
	public GameObject pos90;
	public GameObject pos120;
	public GameObject pos150;
	public GameObject pos180;
	public GameObject pos210;
	public GameObject pos240;
	public GameObject pos270;
	public GameObject pos300;
	public GameObject pos330;
	public GameObject pos15;
	public GameObject pos45;
	public GameObject pos75;
	public GameObject pos105;
	public GameObject pos135;
	public GameObject pos165;
	public GameObject pos195;
	public GameObject pos225;
	public GameObject pos255;
	public GameObject pos285;
	public GameObject pos315;
	public GameObject pos345;
	public GameObject preShirushi;
	/// <summary>
	/// Probe points are ordered by the numbers in their parent names, 0 up to 345, and they turn
	/// with this object when LookAt below faces it toward the goal.
	/// </summary>
	public UnityScript.Lang.Array pos;
	/// <summary>
	/// Holds 0 while not blocked; 1 or 2 keeps the sweep direction chosen at the first blocked
	/// step, so the direction stays the same while the obstacle lasts.
	/// </summary>
	public int flgHit;
	public UnityScript.Lang.Array linePos = new UnityScript.Lang.Array();
	public float hanare;
	
	public virtual void Start()
	{
		this.flgHit = 0;
		this.goalObj = GameObject.Find("goal");

		this.pos0 = (GameObject)this.transform.Find("0/Sphere").gameObject;
		this.pos30 = (GameObject)this.transform.Find("30/Sphere").gameObject;
		this.pos60 = (GameObject)this.transform.Find("60/Sphere").gameObject;
		this.pos90 = (GameObject)this.transform.Find("90/Sphere").gameObject;
		this.pos120 = (GameObject)this.transform.Find("120/Sphere").gameObject;
		this.pos150 = (GameObject)this.transform.Find("150/Sphere").gameObject;
		this.pos180 = (GameObject)this.transform.Find("180/Sphere").gameObject;
		this.pos210 = (GameObject)this.transform.Find("210/Sphere").gameObject;
		this.pos240 = (GameObject)this.transform.Find("240/Sphere").gameObject;
		this.pos270 = (GameObject)this.transform.Find("270/Sphere").gameObject;
		this.pos300 = (GameObject)this.transform.Find("300/Sphere").gameObject;
		this.pos330 = (GameObject)this.transform.Find("330/Sphere").gameObject;
		this.pos15 = (GameObject)this.transform.Find("15/Sphere").gameObject;
		this.pos45 = (GameObject)this.transform.Find("45/Sphere").gameObject;
		this.pos75 = (GameObject)this.transform.Find("75/Sphere").gameObject;
		this.pos105 = (GameObject)this.transform.Find("105/Sphere").gameObject;
		this.pos135 = (GameObject)this.transform.Find("135/Sphere").gameObject;
		this.pos165 = (GameObject)this.transform.Find("165/Sphere").gameObject;
		this.pos195 = (GameObject)this.transform.Find("195/Sphere").gameObject;
		this.pos225 = (GameObject)this.transform.Find("225/Sphere").gameObject;
		this.pos255 = (GameObject)this.transform.Find("255/Sphere").gameObject;
		this.pos285 = (GameObject)this.transform.Find("285/Sphere").gameObject;
		this.pos315 = (GameObject)this.transform.Find("315/Sphere").gameObject;
		this.pos345 = (GameObject)this.transform.Find("345/Sphere").gameObject;

		this.pos = new UnityScript.Lang.Array(new object[]{pos0,pos15,pos30,pos45,pos60,pos75,pos90,pos105,pos120,pos135,pos150,pos165,pos180,pos195,pos210,pos225,pos240,pos255,pos270,pos285,pos300,pos315,pos330,pos345});
		this.transform.LookAt(this.goalObj.transform);

		while(true)
		{
			// Caps the number of recorded steps; a hanare of 0 never closes the distance and ends
			// here after 101 points.
			if(this.linePos.length > 100)
			{
				GameObject.Find("gameScript").SendMessage("kaihiNg");
				this.dstry();
				return;
			}

			RaycastHit hit = default(RaycastHit);
			Vector3 my_vec = this.goalObj.transform.position - this.transform.position;
			GameObject hitObj = null;

			Debug.DrawRay(this.transform.position, my_vec, Color.yellow); 

			if(Physics.Raycast(this.transform.position, my_vec, out hit, 1))
			{
				if(hit.collider.gameObject.tag == "block" || hit.collider.gameObject.tag == "arikui")
				{
					float yy = 0, zz = 0;

					if(this.flgHit == 0)
					{
						// yy is the bearing from goal to self and zz the bearing from obstacle to
						// self, both shifted into 0 to 2π. Example: self at origin, goal at z 5
						// and block at (1,0,1) give yy π and zz about 3.93, so yy < zz and the
						// sweep runs downward.
						yy = Mathf.Atan2(this.transform.position.x - this.goalObj.transform.position.x , this.transform.position.z - this.goalObj.transform.position.z);
						zz = Mathf.Atan2(this.transform.position.x - hit.collider.gameObject.transform.position.x , this.transform.position.z - hit.collider.gameObject.transform.position.z);

						if(yy < 0 ){
							yy = yy + 6.2831855f;
						}
						if(zz < 0 ){
							zz = zz + 6.2831855f;
						}
					}else if(this.flgHit == 1)
					{
						yy = 0;
						zz = 1;
					}else if(this.flgHit == 2)
					{
						yy = 1;
						zz = 0;
					}

					int ii = default(int);
					Vector3 v3 = default(Vector3);
				
					if(yy < zz)
					{
						this.flgHit = 1;
			
						// Sweeps from the last probe toward the first; if every probe is blocked,
						// my_vec stays the goal direction.
						for(ii = this.pos.length - 1; ii >= 0; ii--)
						{

							hitObj = (GameObject)this.pos[ii];
							v3 = hitObj.transform.position - this.transform.position;

							Debug.DrawRay(this.transform.position, v3, Color.yellow); 

							if(Physics.Raycast(this.transform.position, v3, out hit, 1))
							{
								if(hit.collider.gameObject.tag == "block" || hit.collider.gameObject.tag == "arikui")
								{
									continue;
								}else
								{
									my_vec = v3;
									break;
								}
							}else{
								my_vec = v3;
								break;
							}
						}
					}else{
						this.flgHit = 2;
			
						for(ii = 0; ii < this.pos.length; ii++)
						{
							hitObj = (GameObject)this.pos[ii];
							v3 = hitObj.transform.position - this.transform.position;

							Debug.DrawRay(this.transform.position, v3, Color.yellow);

							if(Physics.Raycast(this.transform.position, v3, out hit, 1))
							{
								if(hit.collider.gameObject.tag == "block" || hit.collider.gameObject.tag == "arikui")
								{
									continue;
								}else
								{
									my_vec = v3;
									break;
								}
							}else
							{
								my_vec = v3;
								break;	
							}
						}
					}
	
				}else{
					// Any other hit clears the sweep memory, the same as a clear ray.
					this.flgHit = 0;						
				}
		
			}else
			{
				this.flgHit = 0;
			}

			Vector3 newP = Vector3.zero;
			// Only the xz heading of my_vec is used, so each step has length hanare in the ground
			// plane whatever the length of my_vec.
			float rr = Mathf.Atan2(my_vec.x, my_vec.z);

			newP.x = Mathf.Sin(rr);
			newP.z = Mathf.Cos(rr);

			this.transform.position = this.transform.position + (newP * this.hanare);
			this.linePos.Push(this.transform.position);

			// Stopping within hanare can leave the last point up to hanare short of the goal.
			if(Vector3.Distance(this.transform.position, this.goalObj.transform.position) <= this.hanare)
			{
				break;
			}
		}

		this.sendLinePos();
		GameObject.Find("gameScript").SendMessage("kaihiOk");
		this.dstry();
	}


	public virtual void dstry()
	{
		// Destroy takes effect after the current frame, so the new name and tag keep lookups by
		// the old name or tag from finding this object meanwhile.
		this.name = "del";
		this.tag = "del";
		Destroy(this.gameObject);
	}

	public virtual void sendLinePos()
	{
		for(int i = 0; i < this.linePos.length; i++)
		{
			// Points go out in recorded order, one message each.
			GameObject.Find("gameScript").SendMessageUpwards("line1to2", this.linePos[i]);
		}
	}

	public virtual void Main()
	{
	}
}
