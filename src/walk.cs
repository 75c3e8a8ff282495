/*
 * Animates a four-frame walk cycle on this renderer's material, choosing one of eight texture rows
 * from the y rotation of the houkouCenter object that shares this object's parent.
 */
using System;
using UnityEngine;

[Serializable]
public class walk : MonoBehaviour
{
    public GameObject houkouObj;

    public float aniMatTimer;

    public int cntWalk;

    public bool flgAni;

    public virtual void Start()
    {
        // The parent must have a child named houkouCenter.
        houkouObj = transform.parent.gameObject.transform.Find("houkouCenter").gameObject;
        if (0 <= cntWalk)
        {
            cntWalk = 0;
        }
        flgAni = true;
    }
    public virtual void Update()
    {
        if (!flgAni)
        {
            return;
        }
        float num = houkouObj.transform.eulerAngles.y;
        if (0 > num)
        {
            num += 360f;
        }
        else if (360f < num)
        {
            num -= 360f;
        }
        aniMatTimer += Time.deltaTime;
        if (1000f < aniMatTimer)
        {
            aniMatTimer -= 1000f;
        }
        // Each frame lasts 0.15 seconds and the modulo keeps the index from 0 to 3; for example a
        // timer of 0.5 gives 3.33, so frame 3 and an x offset of 0.75.
        cntWalk = (int)(aniMatTimer / 0.15f % 4f);
        // The angle is split into eight 45-degree sectors centred on multiples of 45, each mapped
        // to a row 0.125 high; angles of 337.5 and above fall back to the same row as the sector
        // around zero.
        if (22.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.375f);
            return;
        }
        if (67.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.25f);
            return;
        }
        if (112.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.125f);
            return;
        }
        if (157.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0f);
            return;
        }
        if (202.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.875f);
            return;
        }
        if (247.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.75f);
            return;
        }
        if (292.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.625f);
            return;
        }
        if (337.5f > num)
        {
            renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.5f);
            return;
        }
        renderer.material.mainTextureOffset = new Vector2(cntWalk * 0.25f, 0.375f);
    }
}
