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
		this.houkouCenter = (GameObject)this.transform.Find("houkouCenter").gameObject;
		this.houkou = (GameObject)this.transform.Find("houkouCenter/houkou").gameObject;
	}

	public virtual void Update()
	{
		float p = (float)0;
		
		if((int)this.state == this.INIT)
		{
			Vector3 targetDir = this.transform.TransformDirection(Vector3.forward);
			RaycastHit hit = default(RaycastHit);
			Vector3 my_vec = this.transform.position - this.houkou.transform.position;
			Vector3 transVec = this.transform.position;
			
			transVec.y = 0;

			Debug.DrawRay(transVec, my_vec * 100, Color.green);
			
			if(Physics.Raycast(transVec, my_vec, out hit, 100))
			{
				if(hit.collider.gameObject.tag == "ari")
				{
					this.bero = (GameObject)UnityEngine.Object.Instantiate(this.beroPre,this.transform.position,this.houkouCenter.transform.rotation);
					
					int beroY;
					
					beroY = 0;
					
					Vector3 beroPos = this.bero.transform.position;
					
					beroPos.y = beroY;
					
					this.bero.transform.position = beroPos;
					
					float beroHeight;
					
					beroHeight = -this.transform.position.z - 51;
					Vector3 frogberoPos = ((GameObject)this.bero.transform.Find("bero/frogbero").gameObject).transform.position;
					
					frogberoPos.y = (float)beroHeight;
					
					((GameObject)this.bero.transform.Find("bero/frogbero").gameObject).transform.position = frogberoPos;
					
					float sakiHeight;
					
					sakiHeight = -this.transform.position.z - 51;
					Vector3 sakiBodyPos = ((GameObject)this.bero.transform.Find("frogberosaki/body").gameObject).transform.position;
					
					sakiBodyPos.y = (float)sakiHeight;
					
					((GameObject)this.bero.transform.Find("frogberosaki/body").gameObject).transform.position = sakiBodyPos;
					this.tagetDistance = Vector3.Distance(this.transform.position, ((GameObject)hit.collider.gameObject).transform.position);
					this.bero.name = "frogBero";
					this.state = this.NOBI;
				}
			}
			
		}else{
			if((int)this.state == this.NOBI)
			{
				p = ((GameObject)this.bero.transform.Find("bero").gameObject).transform.localScale.z;
				p = (float)(p + (Time.deltaTime * this.tagetDistance * 5));
				
				if(p >= this.tagetDistance)
				{
					p = this.tagetDistance;
					this.state = this.NOBIEND;
				}
				
				float scaleZ;
				
				scaleZ = (float)p;
				Vector3 beroScale = ((GameObject)this.bero.transform.Find("bero").gameObject).transform.localScale;
				
				beroScale.z = (float)scaleZ;
				
				((GameObject)this.bero.transform.Find("bero").gameObject).transform.localScale = beroScale;
				
				float sakiZ;
				
				sakiZ = (float)-(p);
				Vector3 sakiLocalPos = ((GameObject)this.bero.transform.Find("frogberosaki").gameObject).transform.localPosition;
				
				sakiLocalPos.z = (float)sakiZ;
				
				((GameObject)this.bero.transform.Find("frogberosaki").gameObject).transform.localPosition = sakiLocalPos;
			}else{
				
				if((int)this.state == this.NOBIEND)
				{
					p = ((GameObject)this.bero.transform.Find("bero").gameObject).transform.localScale.z;
					p = (float)(p - (Time.deltaTime * this.tagetDistance * 2));
					
					if(p <= 0)
					{
						p = 0;
						this.bero.name = "del";
						this.bero.tag = "del";
						UnityEngine.Object.Destroy(this.bero);
						this.state = this.INIT;
					}else
					{
						float scaleZ;
						
						scaleZ = (float)p;
						Vector3 beroScale = ((GameObject)this.bero.transform.Find("bero").gameObject).transform.localScale;
						
						beroScale.z = (float)scaleZ;
						
						((GameObject)this.bero.transform.Find("bero").gameObject).transform.localScale = beroScale;
						
						float sakiZ;
						
						sakiZ = (float)-p;
						Vector3 sakiLocalPos = ((GameObject)this.bero.transform.Find("frogberosaki").gameObject).transform.localPosition;
						
						sakiLocalPos.z = (float)sakiZ;
						
						((GameObject)this.bero.transform.Find("frogberosaki").gameObject).transform.localPosition = sakiLocalPos;
					}
				}
				
			}
			
		}
	}

	public virtual void Main()
	{
	}
}
