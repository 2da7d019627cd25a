/*
 * Steers this object toward the scene object named "follow" and moves it forward while no wall is
 * directly ahead. Update turns it toward the target, stores the distance to it and keeps a
 * touch-held flag; FixedUpdate reads both values with a short forward raycast to decide whether to
 * advance. LateUpdate then clamps the position to a fixed box. Start also schedules three one-shot
 * messages to the admob object, at 4, 15 and 25 seconds.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class FishNet : MonoBehaviour
{
    public GameObject followTarget;
    public GameObject controller;
    public bool android;
    public float dist;      
    public GameObject follow;
    public bool touch;
    public bool netSurrender;
    public GameObject admob;
    public RaycastHit hit;
    public Vector3 forwardDirection;
    public bool touchedAndr;
    public bool nearBetweener;
    public int tearStage;      
    public GameObject bubbles;
    public AudioClip bubbleSnd;     
    public virtual void Start()
    {
        this.netSurrender = false;
                
        // Start needs scene objects named controller, follow and admob, and controller must carry
        // a controllerS component.
        this.controller = GameObject.Find("controller");
                
        // The platform flag is read only once here, so a later change on controllerS does not
        // switch the input mode.
        this.android = this.controller.GetComponent<controllerS>().android;
                
        this.followTarget = GameObject.Find("follow");
                
        this.transform.position = new Vector3(-3, -5, 0);
                
        this.transform.eulerAngles = new Vector3(0, 180, 0);
                
        this.admob = GameObject.Find("admob");
                
        // Invoke finds methods by their string names, and the compiler does not check these
        // strings against the methods below.
        this.Invoke("admobBanner", 4f);
                
        this.Invoke("admobIntersti", 15);
                
        this.Invoke("admobIntersti2", 25);
    }

    public virtual void admobBanner()
    {
        this.admob.SendMessage("showBan");
    }

    public virtual void admobIntersti()
    {
        this.admob.SendMessage("showInter");
    }

    public virtual void admobIntersti2()
    {
        this.admob.SendMessage("requestInter");
    }

    public virtual void Update()
    {
        // dist is written here and read by FixedUpdate, so movement acts on the distance from the
        // latest Update.
        this.transform.LookAt(this.followTarget.transform.position);
        this.dist = Vector3.Distance(this.followTarget.transform.position, this.transform.position);
        if (this.android)
        {
            Touch[] touches = Input.touches;
            // Touches are scanned in order, so with several touches the last one that began or
            // ended in this frame sets the flag.
            for (int i = 0; i < touches.Length; i++)
            {
                if (touches[i].phase == TouchPhase.Began)
                {
                    this.touchedAndr = true;
                }
                if (touches[i].phase == TouchPhase.Ended)
                {
                    this.touchedAndr = false;
                }
            }
        }
        else
        {
            // Without touch input, movement is always allowed and only distance and walls limit
            // it.
            this.touchedAndr = true;
        }
    }

    public virtual void FixedUpdate()
    {
        // While nearBetweener is set, the previously stored direction is reused instead of the
        // current facing.
        if (!this.nearBetweener)
        {
            this.forwardDirection = this.transform.TransformDirection(Vector3.forward);
        }
        // The cast reaches only 0.2 units and is limited to layer mask 10240; the drawn debug ray
        // is 6 units long for visibility only.
        if (!Physics.Raycast(this.transform.position, this.forwardDirection, out this.hit, 0.2f, 10240))
        {
            this.touch = false;
            Debug.DrawRay(this.transform.position, this.forwardDirection * 6, Color.green);
        }
        else
        {
            // A hit on anything not tagged "wall" is treated the same as no hit.
            if (this.hit.collider.gameObject.tag == "wall")
            {
                this.touch = true;
                Debug.DrawRay(this.transform.position, this.forwardDirection * 6, Color.red);
            }
            else
            {
                this.touch = false;
                Debug.DrawRay(this.transform.position, this.forwardDirection * 6, Color.green);
            }
        }
        // All three must hold: for example at dist 0.8 the object stops, so it halts within one
        // unit of the target.
        if (this.dist > 1 && !this.touch && this.touchedAndr)
        {
            // Inside FixedUpdate Time.deltaTime gives the fixed step, so the speed is 8 units per
            // second of game time.
            this.transform.Translate(0, 0, 8 * Time.deltaTime);
        }
    }

    public virtual void LateUpdate()
    {
        // Keeps y within -13 to 7 and z within -37.5 to 12.5 after all movement for the frame; x
        // is left free.
        if (this.transform.position.y > 7)
        {
            Vector3 pos = this.transform.position;
            pos.y = 7;
            this.transform.position = pos;
        }
        if (this.transform.position.y < -13)
        {
            Vector3 pos = this.transform.position;
            pos.y = -13;
            this.transform.position = pos;
        }
        if (this.transform.position.z > 12.5f)
        {
            Vector3 pos = this.transform.position;
            pos.z = 12.5f;
            this.transform.position = pos;
        }
        if (this.transform.position.z < -37.5f)
        {
            Vector3 pos = this.transform.position;
            pos.z = -37.5f;
            this.transform.position = pos;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {}

    public virtual void OnTriggerExit(Collider other)
    {}

    public virtual void tearing2normal()
    {
        this.tearStage = 1;
    }

    /// <summary>
    /// Spawns a bubbles clone only after the first second of play and destroys it one second later;
    /// it must be started as a coroutine.
    /// </summary>
    public virtual IEnumerator releaseSomeBubbles()
    {
        if (Time.time > 1)
        {
            GameObject bubbleClone = (GameObject)Instantiate(this.bubbles, this.transform.position, this.transform.rotation);

            yield return new WaitForSeconds(1);

            Destroy(bubbleClone);
        }
    }

    public virtual void Main()
    {
        // Sets the playback speed of the "tear" clip to 0.6 and the "stichedNet" clip to 1 on this
        // object's Animation component.
        this.animation["tear"].speed = 0.6f;
        this.animation["stichedNet"].speed = 1;
    }
}
