/*
 * Moves this object up its local y axis at 7 units per second. Touching a wall-tagged trigger
 * makes the next Update turn it around, and leaving a fixed box resets its position. LateUpdate
 * forces its local x to -5.
 */
using System;
using UnityEngine;
[Serializable]
public class jumbling : MonoBehaviour
{
    public int test;       
    private Transform myT;
    public virtual void Start()
    {
        this.myT = this.transform;
    }

    public virtual void Update()
    {
        gameObject.transform.Translate(0, 7*Time.deltaTime, 0);
        if(test==1)
        {
            // The two rotations net to 155 degrees about the local x axis, so the object heads
            // back nearly the way it came.
            myT.Rotate(Vector3.right*180);
            myT.Rotate(Vector3.left*25);
            test = 0;
        }

        // Outside y -13 to 4 or z -12 to 12, it jumps back; the reset x of -1 is replaced by -5 in
        // LateUpdate of the same frame.
        if((myT.position.y<-13)||(myT.position.y>4)||(myT.position.z>12)||(myT.position.z<-12))
        {
            myT.position = new Vector3(-1, 0, 0);
        }
    }

    public virtual void LateUpdate()
    {
        Vector3 localPos = myT.localPosition;
        localPos.x = -5;
        myT.localPosition = localPos;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="wall")
        {
            test = 1;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag=="wall")
        {
        }
    }

    public virtual void Main()
    {
    }
}
