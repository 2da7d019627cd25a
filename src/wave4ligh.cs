/*
 * Drifts along its local x axis at 0.75 units per second.
 */
using System;
using UnityEngine;
[Serializable]
public class wave4ligh : MonoBehaviour
{
    public virtual void Start()
    {}

    public virtual void Update()
    {
        gameObject.transform.Translate(Vector3.right*Time.deltaTime*0.75f);
    }

    public virtual void Main()
    {}
}
