/*
 * Counts time in 0.05 s tiles and destroys its own object, renamed and retagged "del", when tile
 * 16 is reached, which happens after 0.8 s.
 */
using UnityEngine;

[System.Serializable]
public class explosion : MonoBehaviour {
	public float aniMatTimer;
	public GameObject bodyObj;

	public virtual void Start () {
		bodyObj = transform.Find("body").gameObject;
	}
	
	public virtual void Update () {
		aniMatTimer += Time.deltaTime;
		if(aniMatTimer> 1000){ aniMatTimer -= 1000;}
		int aniMatTile = (int)(aniMatTimer/0.05f);
		
		if(aniMatTile >= 16) {
			desry();
			return;
		}
	}
	
	public virtual void desry(){
		this.name = "del";
		this.tag = "del";
		Destroy(this.gameObject);
	}
}
