/*
 * Handles the shark nose's trigger contacts. Touching "strive" tells the shark to strive and plays
 * the fishnet's tear clip, then its stitched clip. Touching a fish gulps it, sets the food flag on
 * sharkS for 0.25 seconds, and blocks further gulps through the eatingInterval gate.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class sharkNoseS : MonoBehaviour
{
    public bool food;
    public GameObject shark;
    public GameObject fishnet;
    public bool eatingInterval;
    public AudioClip sndGulp;        
    public virtual void Start()
    {
        this.fishnet = GameObject.Find("fishnet");
                
        this.shark = GameObject.Find("shark");
                
        this.eatingInterval = true;
    }

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so each contact starts its own
    /// timed sequence.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "strive")
        {
            this.shark.SendMessage("striveFun");
            this.fishnet.animation.Play("tear");
            yield return new WaitForSeconds(1.25f);

            this.fishnet.animation.Play("stichedNet");
        }
        if (other.gameObject.tag == "allFishes" && this.eatingInterval)
        {
            this.eatingInterval = false;
            AudioSource.PlayClipAtPoint(this.sndGulp, this.transform.position);
            this.shark.GetComponent<sharkS>().food = true;
            this.shark.animation.Play("food");
            yield return new WaitForSeconds(0.25f);

            this.shark.GetComponent<sharkS>().food = false;
            this.shark.animation.Play("swim");
            yield return new WaitForSeconds(1);

            this.eatingInterval = true;
        }
    }

    public virtual void Main()
    {}
}
