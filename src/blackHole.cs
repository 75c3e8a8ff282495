/*
 * Flips a black hole between active and idle every ten seconds; active means eight particle
 * emitters run at 5 to 10 per second and the collider is on, idle means 0.5 to 1 and collider off.
 */
using System;
using UnityEngine;

[Serializable]
public class blackHole : MonoBehaviour
{
    public virtual void Start()
    {
        body = transform.Find("body").gameObject;
        aniMode = false;
        set1st(aniMode);
        // Set after set1st zeroes it, so each instance starts up to 10 seconds into its cycle and
        // instances toggle out of step.
        aniChangeTimer = UnityEngine.Random.value * 10;
    }

    public virtual void Update()
    {
        aniChangeTimer += Time.deltaTime;

        if (!(aniChangeTimer <= 10))
        {
            aniChangeTimer -= 10;
            aniMode = !aniMode;
            set1st(aniMode);
        }
    }

    public virtual void set1st(bool flg)
    {
        aniChangeTimer = 0;
        setParPrm(flg);
        collider.enabled = flg;
    }

    public virtual void setParPrm(bool flg)
    {
        float emission;

        if (flg)
        {
            emission = 10;
        }
        else
        {
            emission = 1;
        }


        int i = 0;
        // Covers parin0 through parin7; minimum emission is always half the maximum.
        while (i <= 7)
        {
            GameObject par = transform.Find("body/parin" + i + "/par").gameObject;
            par.particleEmitter.minEmission = emission * 0.5f;
            par.particleEmitter.maxEmission = emission;
            i++;
        }
    }

    public virtual void Main()
    {
    }

    public GameObject body;

    public float aniChangeTimer;

    public bool aniMode;
}
