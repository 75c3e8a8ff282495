/*
 * Draws the title's two buttons on each GUI pass: start has rootScript load the game level; the
 * other instantiates the other-apps window and sets flgAppWin, which hides both buttons while it
 * stays set.
 */
using System;
using UnityEngine;

/*
title.js
系：タイトル系

スタートボタンと、他のアプリの窓（nekoAppWin）を開くボタン。
*/
[Serializable]
public class title : MonoBehaviour
{
	public bool flgAppWin;
	public int cntShowBtn;
	public GameObject appWinPre;
	public Texture startBtn;
	public Texture appBtn;
	public rootScript rt;

	public virtual void Start()
	{
		rt = (rootScript)GameObject.Find("rootScript").GetComponent(typeof(rootScript));
		flgAppWin = false;
		cntShowBtn = 0;
	}

	public virtual void OnGUI()
	{
		// While the other-apps panel shows, its own buttons take the input.
		if (flgAppWin) return;
		cntShowBtn++;
		if (GUI.Button(new Rect((Screen.width - 256) / 2, Screen.height / 2, 256, 128), startBtn)) rt.loadScene("game");
		if (GUI.Button(new Rect((Screen.width - 256) / 2, Screen.height / 2 - 160, 256, 128), appBtn))
		{
			flgAppWin = true;
			Instantiate(appWinPre);
		}
	}
}
