/*
 * Reports to the main component on gameScript whether this trigger collider is touching an object
 * tagged block or arikui, by setting its flgHitBlock.
 */
using System;
using UnityEngine;

[Serializable]
public class yubi : MonoBehaviour
{
    public GameObject mainObj;

    public main mainScript;

    public GameObject ln;

    public bool flgIn;

    public virtual void Start()
    {
        mainObj = GameObject.Find("gameScript");
        mainScript = (main)mainObj.GetComponent(typeof(main));
        flgIn = false;
    }
    public virtual void OnTriggerEnter(Collider col)
    {
        // flgIn stops repeated entries from setting the flag again, and exit clears it only after
        // a recorded entry of one of the two tags.
        if (flgIn)
        {
            return;
        }
        if (col.gameObject.tag != "block" && col.gameObject.tag != "arikui")
        {
            return;
        }
        flgIn = true;
        mainScript.flgHitBlock = true;
    }
    public virtual void OnTriggerExit(Collider col)
    {
        if (!flgIn)
        {
            return;
        }
        if (col.gameObject.tag != "block" && col.gameObject.tag != "arikui")
        {
            return;
        }
        flgIn = false;
        mainScript.flgHitBlock = false;
    }
}
