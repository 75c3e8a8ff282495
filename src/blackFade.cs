/*
 * Acts as a full-screen overlay: sizes its GUITexture to the screen at start, stores a scene name
 * handed in by setLoadName, and loads that scene when gameStart is called.
 */
using System;
using UnityEngine;

[Serializable]
public class blackFade : MonoBehaviour
{
    public string loadName;

    public virtual void Start()
    {
        Rect inset = guiTexture.pixelInset;
        inset.width = Screen.width;
        guiTexture.pixelInset = inset;
        inset = guiTexture.pixelInset;
        inset.height = Screen.height;
        guiTexture.pixelInset = inset;
    }

    public virtual void setLoadName(string nm)
    {
        loadName = nm;
    }

    public virtual void gameStart()
    {
        // Nothing loads until a name has been set.
        if (loadName != string.Empty) Application.LoadLevel(loadName);
    }

    public virtual void del()
    {
        // Renamed and retagged because Destroy is deferred, so same-frame tag lookups skip it.
        name = "del";
        tag = "del";
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
