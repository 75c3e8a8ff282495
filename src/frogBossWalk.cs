/*
 * Selects a frame on a horizontal texture strip by setting the offset in quarters of its width.
 * Update forces frame 0 every frame while flgAni is true, and bero or getCat set frame 1 until the
 * next Update.
 */
using UnityEngine;

[System.Serializable]
public class frogBossWalk : MonoBehaviour {
	
	public GameObject houkouObj;
	public float aniMatTimer;
	public int cntWalk;
	public bool flgAni;

		public virtual void Start () {

		// Expects the parent to have a "houkouCenter" child.
		houkouObj= this.gameObject.transform.parent.gameObject.transform.Find("houkouCenter").gameObject;

		flgAni =true;

		if(cntWalk>-1)	{
			cntWalk = 0;
		}

		}

public virtual void Update () {
	
			if(!flgAni){return;}
			
			float houkouV = houkouObj.transform.eulerAngles.y+180;
			
			if(!(houkouV>=0)){ houkouV += 360;}else if(!(houkouV<=360)) { houkouV-=360;}
			
			
			
			aniMatTimer += Time.deltaTime;
			if(aniMatTimer> 1000){ aniMatTimer -= 1000;}
			
			cntWalk = 0;
			
			renderer.material.mainTextureOffset = new Vector2(cntWalk*0.25f, 0);

}
	public virtual void bero () {
		cntWalk = 1;
		// Offset 0.25 shows the second quarter of the texture.
		renderer.material.mainTextureOffset = new Vector2(cntWalk*0.25f, 0.0f);
}
	public virtual void getCat () {
		bero();
}
	
}
