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
	public float adHeight;

	public virtual void Start()
	{
		GameObject tmpScriptObj = GameObject.Find("rootScript");
		rtScript = (rootScript)tmpScriptObj.GetComponent(typeof(rootScript));
		objTtl = GameObject.Find("titleScript");
		ttlScript = (title)objTtl.GetComponent(typeof(title));
		GameObject black1dot = ((Component)transform.Find("black1dot")).gameObject;
		int tmpWidth = Screen.width;
		Rect tmpRect = black1dot.guiTexture.pixelInset;
		int tmpHeight;
		Rect tmpRect2;
		int tmpOffX;
		Rect tmpRect3;
		int tmpOffY;
		Rect tmpRect4;
		float tmpAlpha;
		Color tmpColor;
		float tmpHeight2;
		Rect tmpRect5;
		float tmpOffX2;
		Rect tmpRect6;
		float tmpOffY2;
		Rect tmpRect7;
		float tmpHeight3;
		Rect tmpRect8;
		Rect tmpRect9;
		float tmpWidth2;
		tmpRect.width = tmpWidth;
		black1dot.guiTexture.pixelInset = tmpRect;
		tmpHeight = Screen.height;
		tmpRect2 = black1dot.guiTexture.pixelInset;
		tmpRect2.height = tmpHeight;
		black1dot.guiTexture.pixelInset = tmpRect2;
		// The dimming overlay covers the whole screen at 25% alpha, anchored by its centre and top
		// edge.
		tmpOffX = -Screen.width / 2;
		tmpRect3 = black1dot.guiTexture.pixelInset;
		tmpRect3.x = tmpOffX;
		black1dot.guiTexture.pixelInset = tmpRect3;
		tmpOffY = -Screen.height;
		tmpRect4 = black1dot.guiTexture.pixelInset;
		tmpRect4.y = tmpOffY;
		black1dot.guiTexture.pixelInset = tmpRect4;
		tmpAlpha = 0.25f;
		tmpColor = black1dot.guiTexture.color;
		tmpColor.a = tmpAlpha;
		black1dot.guiTexture.color = tmpColor;
		flgBtnOk = true;
		// The ad strip height is 0.15625 of the screen width. Example: a 320 px wide screen gives
		// 50 px.
		adHeight = Screen.width * 0.15625f;
		// The panel hangs below the ad strip, offset by its own height plus the strip.
		tmpOffY2 = -((Component)this).guiTexture.pixelInset.height - adHeight;
		tmpRect5 = ((Component)this).guiTexture.pixelInset;
		tmpRect5.y = tmpOffY2;
		((Component)this).guiTexture.pixelInset = tmpRect5;
		// Wider screens keep full size. At 320 px or less the panel is halved and re-centred, so
		// the y offset is computed again from the new height.
		if (Screen.width > 320) return;
		tmpWidth2 = ((Component)this).guiTexture.pixelInset.width * 0.5f;
		tmpRect6 = ((Component)this).guiTexture.pixelInset;
		tmpRect6.width = tmpWidth2;
		((Component)this).guiTexture.pixelInset = tmpRect6;
		tmpHeight2 = ((Component)this).guiTexture.pixelInset.height * 0.5f;
		tmpRect7 = ((Component)this).guiTexture.pixelInset;
		tmpRect7.height = tmpHeight2;
		((Component)this).guiTexture.pixelInset = tmpRect7;
		tmpOffX2 = -((Component)this).guiTexture.pixelInset.width * 0.5f;
		tmpRect8 = ((Component)this).guiTexture.pixelInset;
		tmpRect8.x = tmpOffX2;
		((Component)this).guiTexture.pixelInset = tmpRect8;
		tmpHeight3 = -((Component)this).guiTexture.pixelInset.height - adHeight;
		tmpRect9 = ((Component)this).guiTexture.pixelInset;
		tmpRect9.y = tmpHeight3;
		((Component)this).guiTexture.pixelInset = tmpRect9;
	}

	public virtual void Update()
	{
		// GetKey fires every frame the key is held. Repeated coroutines are harmless because
		// closeAnimation acts only while flgBtnOk is set.
		if (Input.GetKey("escape")) StartCoroutine_Auto(closeAnimation());
	}

	public virtual void OnGUI()
	{
		GUI.skin = noBtnSkin;
		float tmpSize;
		tmpSize = default(float);
		// Button sizes and offsets are scaled by 0.5 on screens 320 px wide or less, to match the
		// halved panel.
		float tmpBias = Screen.width <= 320 ? 0.5f : 1;
		tmpSize = 76 * tmpBias;
		if (GUI.Button(new Rect(Screen.width/2 + 124*tmpBias, adHeight, tmpSize, tmpSize), backBtn)) StartCoroutine_Auto(closeAnimation());
		tmpSize = 256 * tmpBias;
		if (GUI.Button(new Rect((Screen.width - tmpSize) / 2, adHeight + 79 * tmpBias, tmpSize, tmpSize), rtScript.aquaIcon))
		{
			if (!flgBtnOk) return;
			if (SystemInfo.operatingSystem.Contains("Android")) Application.OpenURL("market://details?id=YOUR_AQUA_PACKAGE_ID"); else Application.OpenURL("http://itunes.apple.com/us/app/landing-cat/idYOUR_APP_STORE_ID?l=ja&ls=1&mt=8");
		}
		// The second slot at the same place shows one icon on Android and another icon on the
		// other platforms listed.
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
		// flgBtnOk is cleared straight away, so a second press or a held back key cannot close the
		// panel twice. Store buttons stop working during the 0.25 s pressed-button delay.
		if (flgBtnOk)
		{
			flgBtnOk = false;
			backBtn = backBtnDown;
			yield return new WaitForSeconds(0.25f);
			// The title script's state is reset before the panel is destroyed, so the title
			// buttons show again from a count of zero.
			ttlScript.flgAppWin = false;
			ttlScript.cntShowBtn = 0;
			name = "del";
			Destroy(gameObject);
		}
	}
}
