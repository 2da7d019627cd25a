/*
 * Moves forward 20 units per second and flips its pitch at fixed z limits so it travels back and
 * forth.
 */
using System;
using UnityEngine;
[Serializable]
public class targetMiddle : MonoBehaviour
{
    public int flipState;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        gameObject.transform.Translate(0, 0, 20*Time.deltaTime);
        if(gameObject.transform.position.z>10)
        {
            flipState = 1;
            // Setting world angles to (180, 0, 0) reverses its local forward, so it heads toward
            // negative z.
            gameObject.transform.eulerAngles = new Vector3(180,0,0);
        }

        // Past z -35 only the x angle is set to 180, and the other angles are kept.
        if(gameObject.transform.position.z<-35)
        {
            Vector3 angles = gameObject.transform.localEulerAngles;
            angles.x = 180;
            gameObject.transform.localEulerAngles = angles;
        }
    }

    public virtual void Main()
    {
    }
}
