/*
 * Drives a repeating cycle with a spawned beroPre instance. While idle, it casts a 100-unit ray
 * and, on hitting an object tagged ari, spawns the instance facing that way. It then stretches the
 * instance's bero child along z to the target distance and shrinks it back to zero, then destroys
 * the instance and returns to idle. The state constants are set in Start and compared in Update.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class kamereon : MonoBehaviour
{
	public int INIT;

	public int GETARI;

	public int NOBI;

	public int NOBIEND;
	
	public int state;

	public float pm;
	
	public GameObject beroPre;
	
	public GameObject bero;
	
	public GameObject houkou;
	
	public GameObject houkouCenter;
	
	public float tagetDistance;

	public virtual void Start()
	{
		this.INIT = 0;
		this.GETARI = 1;
		this.NOBI = 2;
		this.NOBIEND = 3;
		this.state = this.INIT;
		this.pm = 1;
		this.tagetDistance = 0;
		this.houkouCenter = this.transform.Find("houkouCenter").gameObject;
		this.houkou = this.transform.Find("houkouCenter/houkou").gameObject;
	}

	public virtual void Update()
	{
		float p = 0;
		
		if(this.state == this.INIT)
		{
			RaycastHit hit = default(RaycastHit);
			// The ray points from houkou through this object, away from houkou, and starts at
			// ground height y 0; the debug ray is scaled only so it can be seen.
			Vector3 my_vec = this.transform.position - this.houkou.transform.position;
			Vector3 transVec = this.transform.position;
			
			transVec.y = 0;

			Debug.DrawRay(transVec, my_vec * 100, Color.green);
			
			if(Physics.Raycast(transVec, my_vec, out hit, 100))
			{
				if(hit.collider.gameObject.tag == "ari")
				{
					this.bero = (GameObject)Instantiate(this.beroPre,this.transform.position,this.houkouCenter.transform.rotation);
					
					Vector3 beroPos = this.bero.transform.position;
					
					beroPos.y = 0;
					
					this.bero.transform.position = beroPos;
					
					Vector3 frogberoPos = this.bero.transform.Find("bero/frogbero").position;
					
					// Both parts get y -z - 51, one below the -z - 50 that kabeHitter gives its
					// body.
					frogberoPos.y = -this.transform.position.z - 51;
					
					this.bero.transform.Find("bero/frogbero").position = frogberoPos;
					
					Vector3 sakiBodyPos = this.bero.transform.Find("frogberosaki/body").position;
					
					sakiBodyPos.y = -this.transform.position.z - 51;
					
					this.bero.transform.Find("frogberosaki/body").position = sakiBodyPos;
					// The distance is measured to the hit object's position, not to the hit point.
					this.tagetDistance = Vector3.Distance(this.transform.position, hit.collider.gameObject.transform.position);
					this.bero.name = "frogBero";
					this.state = this.NOBI;
				}
			}
			
		}else{
			if(this.state == this.NOBI)
			{
				p = this.bero.transform.Find("bero").localScale.z;
				// Growth is 5 × tagetDistance per second, so extension takes about 0.2 s at any
				// distance; e.g. distance 10 grows 50 units per second. A distance of 0 reaches
				// NOBIEND at once and is removed on the next frame.
				p += Time.deltaTime * this.tagetDistance * 5;
				
				if(p >= this.tagetDistance)
				{
					p = this.tagetDistance;
					this.state = this.NOBIEND;
				}
				
				Vector3 beroScale = this.bero.transform.Find("bero").localScale;
				
				beroScale.z = p;
				
				this.bero.transform.Find("bero").localScale = beroScale;
				
				Vector3 sakiLocalPos = this.bero.transform.Find("frogberosaki").localPosition;
				
				// The tip follows the end of the stretched bero along negative local z.
				sakiLocalPos.z = -p;
				
				this.bero.transform.Find("frogberosaki").localPosition = sakiLocalPos;
			}else{
				
				if(this.state == this.NOBIEND)
				{
					p = this.bero.transform.Find("bero").localScale.z;
					// Shrinking at 2 × tagetDistance per second takes about 0.5 s.
					p -= Time.deltaTime * this.tagetDistance * 2;
					
					if(p <= 0)
					{
						p = 0;
						this.bero.name = "del";
						this.bero.tag = "del";
						Destroy(this.bero);
						this.state = this.INIT;
					}else
					{
						Vector3 beroScale = this.bero.transform.Find("bero").localScale;
						
						beroScale.z = p;
						
						this.bero.transform.Find("bero").localScale = beroScale;
						
						Vector3 sakiLocalPos = this.bero.transform.Find("frogberosaki").localPosition;
						
						sakiLocalPos.z = -p;
						
						this.bero.transform.Find("frogberosaki").localPosition = sakiLocalPos;
					}
				}
				
			}
			
		}
	}

	public virtual void Main()
	{
	}
}
