/*
 * Stretches a child overlay named black1dot to cover the screen, then scrolls this object's
 * material texture diagonally at a steady rate.
 */
using System;
using UnityEngine;

[Serializable]
public class background : MonoBehaviour
{
    public float scrollSpeed;

    public virtual void Start()
    {
        GameObject black1dot = transform.Find("black1dot").gameObject;
        Rect inset = black1dot.guiTexture.pixelInset;
        inset.width = Screen.width;
        black1dot.guiTexture.pixelInset = inset;
        // Rect is a struct, so each edit is made on a copy and written back.
        inset = black1dot.guiTexture.pixelInset;
        inset.height = Screen.height;
        black1dot.guiTexture.pixelInset = inset;
    }

    public virtual void Update()
    {
        // Accumulates an offset rising 0.1 per second from its inspector value, so after 10
        // seconds the texture has moved one full tile.
        scrollSpeed += Time.deltaTime * 0.1f;
        renderer.material.mainTextureOffset = new Vector2(-scrollSpeed, scrollSpeed);
    }

    public virtual void Main()
    {
    }
}
