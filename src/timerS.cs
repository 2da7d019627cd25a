/*
 * Counts down from 10 seconds while the controller's controllerS reports playing, and shows the
 * rounded value on this object's GUIText.
 */
using System;
using UnityEngine;
[Serializable]
public class timerS : MonoBehaviour
{
    public float timeSince;
    public int timeSinceInt;
    public string txt2no;
    public GUIText yourGUItext;
    public GameObject controller;
    public bool playing;
    public virtual void Start()
    {
        this.controller = GameObject.Find("controller");
                
        this.timeSince = 10;
                
        // This value lasts only until the first Update rounds timeSince.
        this.timeSinceInt = 60;
        guiText.material.color = Color.white;
                
        this.playing = true;
        yourGUItext.material.color = Color.red;
    }

    public virtual void Update()
    {
        this.playing = this.controller.GetComponent<controllerS>().playing;
        if (this.playing)
        {
            // Nothing stops the countdown at zero, so it continues to negative values.
            this.timeSince -= Time.deltaTime;
        }
        // Mathf.Round sends halfway values to the even number, so 9.5 shows as 10 and 8.5 shows as
        // 8.
        this.timeSinceInt = (int)Mathf.Round(this.timeSince);
        this.txt2no = this.timeSinceInt.ToString();
        guiText.text = this.txt2no;
    }

    public virtual void Main()
    {}
}
