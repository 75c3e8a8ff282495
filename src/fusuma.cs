/*
 * Plays the goal door's openFusuma clip when told to open.
 */
using UnityEngine;

//ゴールの襖
[System.Serializable]
public class fusuma : MonoBehaviour {
	public virtual void openFusuma(){
		this.animation.Play("openFusuma");
	}
}
