/*
 * Periodically plays a timed coroutine on this object. The coroutine steps the texture offset of
 * the child named body forward five times, holds for two seconds, steps it back and resets it. It
 * also raises this object's BoxCollider centre to y 0 during the middle of the run and returns it
 * to y -3 afterwards. Update adds frame time to cntStart and launches hariAni when cntStart
 * reaches cntRepeat. The two setters let another script seed both counters first, and hariAni ends
 * by zeroing cntStart, so the next interval counts from the end of the run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
/*
hariyuka.js
1.リピート

yukaScript.jsからコールされ、wait時間後にリピート開始。
リピート処理はコルーチンを使って時間指定し動かす。
*/
[System.Serializable]
public class hariyuka : MonoBehaviour
{
	public float cntStart;
	public float cntRepeat;
	public bool flgHitTime;

	public virtual void Start()
	{
		flgHitTime = false;
		
		// The collider starts at y -3, the same resting centre hariAni restores near its end; this
		// needs a BoxCollider on this object.
		BoxCollider outArea = (BoxCollider)GetComponent(typeof(BoxCollider));
		outArea.center = new Vector3(0, -3, 0);

	}

	/// <summary>
	/// Seeds the elapsed count; because Update fires when cntStart reaches cntRepeat, a larger
	/// start value makes the first run come sooner.
	/// </summary>
	public virtual void setStartTimer(float n)
	{
		this.cntStart = n;
	}
	
	public virtual void setRepeatTimer(float n)
	{
		this.cntRepeat = n;
	}

	public virtual void Update()
	{
		cntStart += Time.deltaTime;
		// Subtracting rather than zeroing keeps leftover time, e.g. cntRepeat 3 and cntStart 3.02
		// leaves 0.02; a cntRepeat of 0 or less starts a coroutine every frame.
		if (cntStart >= cntRepeat)
		{
			cntStart -= cntRepeat;
			StartCoroutine_Auto(this.hariAni());
		}
	}

	public virtual System.Collections.IEnumerator hariAni(){

		// Eight 0.05 s waits plus the 2 s hold make one run last about 2.4 s, and Update keeps
		// counting during that time.
		float waitTime = 0.05f;
		float plusOffset = (float)0.16666;

		GameObject bodyObj = this.transform.Find("body").gameObject;

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x + plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		yield return new WaitForSeconds(waitTime);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x + plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		yield return new WaitForSeconds(waitTime);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x + plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		// From the third forward step until the third backward step, the collider centre sits at y
		// 0.
		BoxCollider outArea = (BoxCollider)GetComponent(typeof(BoxCollider));
		outArea.center = new Vector3(0, 0, 0);

		yield return new WaitForSeconds(waitTime);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x + plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}
		
		yield return new WaitForSeconds(waitTime);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x + plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		// Starting from offset 0, the five steps reach about 0.833, and the hold keeps that frame
		// for 2 s.
		yield return new WaitForSeconds(2);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x - plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		yield return new WaitForSeconds(waitTime);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x - plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		yield return new WaitForSeconds(waitTime);

		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x - plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		yield return new WaitForSeconds(waitTime);

		BoxCollider outArea2 = (BoxCollider)GetComponent(typeof(BoxCollider));
		outArea2.center = new Vector3(0, -3, 0);
		
		{
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			float newX;
			
			newX = bodyObj.renderer.material.mainTextureOffset.x - plusOffset;
			offset.x = newX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}
		
		yield return new WaitForSeconds(waitTime);

		{
			// A hard reset to x 0 takes the place of a fifth backward step, so each run ends at
			// offset 0 whatever the offset was before.
			Vector2 offset = bodyObj.renderer.material.mainTextureOffset;
			
			const int resetX = 0;
			
			offset.x = resetX;
			
			bodyObj.renderer.material.mainTextureOffset = offset;
		}

		// 動き終わったぁ！
		this.cntStart = 0;

	}

	public virtual void Main()
	{
	}
}
