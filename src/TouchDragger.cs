/*
 * Lets the first touch drag whatever rigidbody lies under it. A ray is cast from the main camera
 * through the touch point, and while the finger is held or moving, the hit body is moved to the
 * world point 2 units in front of the camera. This object's own x is pinned to -4 every frame.
 */
using System;
using UnityEngine;
[Serializable]
public class TouchDragger : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch myTouch = Input.GetTouch(0);
            // In ScreenToWorldPoint the z value is read as a distance from the camera, so dragged
            // bodies sit on a plane 2 units away.
            Vector3 wantedPos = new Vector3(myTouch.position.x, myTouch.position.y, 2);
            RaycastHit hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(wantedPos);
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                if (myTouch.phase == TouchPhase.Stationary
                    || myTouch.phase == TouchPhase.Moved)
                {
                    Vector3 pos = Camera.main.ScreenToWorldPoint(wantedPos);
                    // Colliders without a rigidbody are hit but left unmoved.
                    if (hit.rigidbody != null)
                    {
                        hit.rigidbody.transform.position = pos;
                    }
                }
            }
        }

        Vector3 ownPos = this.transform.position;
        ownPos.x = -4;
        this.transform.position = ownPos;
    }

    public virtual void Main()
    {}
}
