/*
 * Once at start, replaces this object's material with the text_help material held by the
 * rootScript component on the rootScript object.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

/*
helpFuki.js

系： 環境データ系

ブロックや朝、昼、夜、通常ねこでは、ヘルプ画面でのみ使うヘルプ吹き出しを変えるため、
テキストテクスチャを変更する処理。
*/
[System.Serializable]
public class helpFuki : MonoBehaviour
{
	public rootScript rt;
	
	public virtual void Start()
	{
		// 事前にロードしておいたテキストテクスチャを適用。
		rt = (rootScript)GameObject.Find("rootScript").GetComponent(typeof(rootScript));
		renderer.material = rt.text_help;
	}
	
	public virtual void Main()
	{
	}
	
}
