/*
 * Shows tutorial images on the txt child while game time is slowed almost to a stop. Start resizes
 * the panels for small screens, reads the first page from rootScript and shows it. Each later
 * nextPage call shows one more page. Once the hz list or the tutorialStart plus tutorialPage range
 * is used up, it sends endTutorial to gameScript, restores normal time and destroys itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class tutorial : MonoBehaviour
{
    public int cntTutorial;

    public Texture2D tutorial0;

    public Texture2D tutorial1;

    public UnityScript.Lang.Array hz;

    public GameObject mainScript;

    public GameObject rootObj;

    public rootScript rt;

    public virtual void Start()
    {
        // Below 512 pixels wide, both panels become 320 by 320, and the minus-160 offsets keep
        // them centred on their anchor.
        if (Screen.width < 512)
        {
            Rect txtInset = transform.Find("txt").gameObject.guiTexture.pixelInset;
            txtInset.width = 320;
            txtInset.height = 320;
            txtInset.x = -160;
            txtInset.y = -160;
            transform.Find("txt").gameObject.guiTexture.pixelInset = txtInset;

            Rect backInset = transform.Find("tutorialBack").gameObject.guiTexture.pixelInset;
            backInset.width = 320;
            backInset.height = 320;
            backInset.x = -160;
            backInset.y = -160;
            transform.Find("tutorialBack").gameObject.guiTexture.pixelInset = backInset;
        }
        Time.timeScale = 1E-05F;
        mainScript = GameObject.Find("gameScript");
        rootObj = GameObject.Find("rootScript");
        rt = (rootScript)rootObj.GetComponent(typeof(rootScript));
        cntTutorial = rt.tutorialStart;
        hz = new UnityScript.Lang.Array(new object[]
        {
            tutorial0,
            tutorial1
        });
        nextPage();
    }
    public virtual void nextPage()
    {
        // Example: with tutorialStart 0 and tutorialPage 1, Start shows hz[0] and leaves the
        // counter at 1, so the next call ends the tutorial.
        if (cntTutorial >= hz.length || cntTutorial >= rt.tutorialStart + rt.tutorialPage)
        {
            mainScript.SendMessage("endTutorial");
            name = "del";
            tag = "del";
            Time.timeScale = 1f;
            Destroy(gameObject);
        }
        else
        {
            GUITexture guiTexture = transform.Find("txt").gameObject.guiTexture;
            guiTexture.texture = (Texture)hz[cntTutorial];
        }
        cntTutorial++;
    }
}
