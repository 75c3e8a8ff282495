/*
 * Plays the jigokuBody2 animation on request and removes itself as "del".
 */
using UnityEngine;

public class arijigokuBody : MonoBehaviour {
	public void scaleDown(){
		this.animation.Play("jigokuBody2");
	}
	//終了
	public void desry(){
		 this.name = "del";
		 this.tag = "del";
		Destroy(this.gameObject);		//破棄
	}
	void Main (){}
}
