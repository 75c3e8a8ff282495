/*
 * Shows an overlay window of icon buttons over a dimmed screen and closes it on the back button or
 * Escape. Start sizes the dim layer and places the window below a band of height adHeight. OnGUI
 * draws the buttons at half size on screens 320 pixels wide or less. closeAnimation runs once,
 * gated by flgBtnOk, and then resets two flags on the title script and destroys the window.
 */
using System.Collections;
using System;
using UnityEngine;

[System.Serializable]
public class nekoAppWin : MonoBehaviour
{
	public GameObject objTtl;
	public Texture desktopNekoIcon;
	public Texture comingsoonIcon;
	public Texture backBtn;
	public Texture backBtnDown;
	public GUISkin noBtnSkin;
	public bool flgBtnOk;
	public rootScript rtScript;
	public title ttlScript;
	/// <summary>
	/// Height of the band kept clear at the top: 0.15625 of the screen width, e.g. 100 pixels at
	/// width 640.
	/// </summary>
	public float adHeight;

	public virtual void Start()
	{
		GameObject tmpScriptObj = GameObject.Find("rootScript");
		rtScript = (rootScript)tmpScriptObj.GetComponent(typeof(rootScript));
		objTtl = GameObject.Find("titleScript");
		ttlScript = (title)objTtl.GetComponent(typeof(title));
		// The black1dot child is stretched to cover the whole screen at 25% alpha as a dimming
		// layer.
		GameObject black1dot = transform.Find("black1dot").gameObject;
		Rect tmpRect = black1dot.guiTexture.pixelInset;
		tmpRect.width = Screen.width;
		tmpRect.height = Screen.height;
		tmpRect.x = -Screen.width / 2;
		tmpRect.y = -Screen.height;
		black1dot.guiTexture.pixelInset = tmpRect;
		Color tmpColor = black1dot.guiTexture.color;
		tmpColor.a = 0.25f;
		black1dot.guiTexture.color = tmpColor;
		flgBtnOk = true;
		adHeight = Screen.width * 0.15625f;
		tmpRect = guiTexture.pixelInset;
		tmpRect.y = -tmpRect.height - adHeight;
		guiTexture.pixelInset = tmpRect;
		// Wider screens keep the full-size texture; narrower ones get it halved and recentred
		// horizontally.
		if (Screen.width > 320) return;
		tmpRect = guiTexture.pixelInset;
		tmpRect.width *= 0.5f;
		tmpRect.height *= 0.5f;
		tmpRect.x = -tmpRect.width * 0.5f;
		tmpRect.y = -tmpRect.height - adHeight;
		guiTexture.pixelInset = tmpRect;
	}

	public virtual void Update()
	{
		// The key is polled every frame, but only the first closeAnimation call does anything.
		if (Input.GetKey("escape")) StartCoroutine_Auto(closeAnimation());
	}

	public virtual void OnGUI()
	{
		GUI.skin = noBtnSkin;
		// Every button size and offset is multiplied by this factor, e.g. the 256-pixel icon
		// becomes 128 on narrow screens.
		float tmpBias = Screen.width <= 320 ? 0.5f : 1;
		float tmpSize = 76 * tmpBias;
		if (GUI.Button(new Rect(Screen.width/2 + 124*tmpBias, adHeight, tmpSize, tmpSize), backBtn)) StartCoroutine_Auto(closeAnimation());
		tmpSize = 256 * tmpBias;
		if (GUI.Button(new Rect((Screen.width - tmpSize) / 2, adHeight + 79 * tmpBias, tmpSize, tmpSize), rtScript.aquaIcon))
		{
			// Once closing has started, icon clicks are ignored.
			if (!flgBtnOk) return;
			if (SystemInfo.operatingSystem.Contains("Android")) Application.OpenURL("market://details?id=YOUR_AQUA_PACKAGE_ID"); else Application.OpenURL("http://itunes.apple.com/us/app/landing-cat/idYOUR_APP_STORE_ID?l=ja&ls=1&mt=8");
		}
		// Which third button is drawn depends on the operating-system string.
		if (SystemInfo.operatingSystem.Contains("Android")) if (GUI.Button(new Rect((Screen.width - tmpSize) / 2, adHeight + 415 * tmpBias, tmpSize, tmpSize), rtScript.soraIcon))
		{
			if (!flgBtnOk) return;
			if (SystemInfo.operatingSystem.Contains("Android")) Application.OpenURL("market://details?id=YOUR_SORA_PACKAGE_ID");
		}
		if (SystemInfo.operatingSystem.Contains("iPhone") || SystemInfo.operatingSystem.Contains("Mac") || SystemInfo.operatingSystem.Contains("Windows")) if (GUI.Button(new Rect((Screen.width - tmpSize) / 2, adHeight + 415 * tmpBias, tmpSize, tmpSize), rtScript.comingsoonIcon))
		{
			if (!flgBtnOk) return;
			if (SystemInfo.operatingSystem.Contains("Android")) Application.OpenURL("https://play.google.com/store/search?q=velrolio&c=apps");
		}
	}

	public virtual System.Collections.IEnumerator closeAnimation()
	{
		if (flgBtnOk)
		{
			flgBtnOk = false;
			// Swapping in the pressed texture shows the back button as pressed during the
			// 0.25-second delay.
			backBtn = backBtnDown;
			yield return new WaitForSeconds(0.25f);
			ttlScript.flgAppWin = false;
			ttlScript.cntShowBtn = 0;
			name = "del";
			Destroy(gameObject);
		}
	}
}
