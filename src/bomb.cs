/*
 * Launches a bomb with a force that getForce must store before Start applies it once. On touching
 * a block or ari, by trigger or collision, it spawns an explosion at its own position and destroys
 * itself, first sending dstry with "enemy" up an ari's hierarchy.
 */
using System;
using UnityEngine;

[Serializable]
public class bomb : MonoBehaviour
{
    public virtual void Start()
    {
        bodyObj = gameObject.transform.Find("body").gameObject;
        rigidbody.AddForce(pow);
    }

    public virtual void getForce(Vector3 v3)
    {
        pow = v3;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        colEnter(col.gameObject);
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        colEnter(col.gameObject);
    }

    public virtual void colEnter(GameObject col)
    {
        if ((col.tag == "block") || (col.tag == "ari"))
        {
            if (col.tag == "ari")
            {
                col.SendMessageUpwards("dstry", "enemy");
            }

            GameObject explosionObj = (GameObject)Instantiate(explosionPre);
            explosionObj.transform.position = transform.position;

            // Renamed and retagged because Destroy only takes effect after the frame.
            name = "del";
            tag = "del";
            Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }

    public GameObject bodyObj;

    public GameObject explosionPre;

    public Vector3 pow;
}
