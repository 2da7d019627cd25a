/*
 * Moves one fish. Its fishNum and the current level decide whether it exists at all. Each physics
 * step drives it forward at its speed unless it is bouncing or out of the tank. Triggers steer it:
 * walls reverse or tilt it, the shark nose kills it during an eating window, the collect zones
 * count it saved or unsaved on the controller, and the strive zone gives fast fish a sprint.
 * LateUpdate keeps it upright and at local x = -3 after each frame's motion.
 */
using UnityEngine;
using System.Collections;

public class fishesMove : MonoBehaviour
{		
    private Transform myT;
    /// <summary>
    /// Set per instance; Start checks it against the level to decide whether this fish stays
    /// active.
    /// </summary>
    public int fishNum;

    public bool turnL;
    public bool turnR;
    public GameObject fishnet;

    public GameObject targetObject;
    public int randomChoice;
    public float rdmLimit;
    public int incre;
    public bool inDmesh;
    public GameObject sharkNose;
    public bool eatingInterval;
    public GameObject controller;
    public GameObject interScene;
    public int scene;
    public float explosionRadius = 1.0f;
    public float explosionPower = 1.0f;
    /// <summary>
    /// 0 or 1 for this fish, so the collect zones change the controller's count at most once per
    /// side.
    /// </summary>
    public int savedFishes;
    public bool outOfTank;
    public bool isMarked;
    public bool canBounce;
    public int mySpeed;
    public bool turn;
    public Quaternion newRot;
    public bool fast;

    void Start ()
    {
        myT = transform;
        fishnet = GameObject.Find ("fishnet");
        sharkNose = GameObject.Find ("sharkNose");
        targetObject = GameObject.Find ("jumbling");	
        interScene = GameObject.Find ("interScene");
        scene = interScene.GetComponent<interSceneS> ().scene;
        controller = GameObject.Find ("controller");
        // Level 1 keeps fish below 4; level 2 keeps 0, 2, 3 and 4; level 3 keeps 4, 5, 6 and 8 or
        // more; level 4 and later keep 5 and up.
        if (scene == 1) {
            if (fishNum >= 4) {
                gameObject.SetActive (false);
            }
        }
        if (scene == 2) {
            if (fishNum >= 5 || fishNum == 1) {
                gameObject.SetActive (false);
            }
        }
        if (scene == 3) {
            if (fishNum <= 3 || fishNum == 7) {
                gameObject.SetActive (false);
            }
        }
        if (scene >= 4) {
            if (fishNum <= 4) {
                gameObject.SetActive (false);
            }
        }
        explosionRadius = 3;
        explosionPower = 300;
        // Fish 4, 5 and 7 swim at 6 and can sprint in the strive zone; the others swim at 4.
        if (fishNum == 4 || fishNum == 5 || fishNum == 7) {
            fast = true;
            mySpeed = 6;
        } else {
            mySpeed = 4;
        }
    }

    void FixedUpdate ()
    {
        // The velocity is replaced every step, so outside forces only take effect while canBounce
        // or outOfTank holds this off.
        if (!canBounce && !outOfTank)
            rigidbody.velocity = myT.forward * mySpeed;
    }
    
    
    /// <summary>
    /// FishExploder starts this through SendMessage; it gives the explosion force one second before
    /// forward driving resumes.
    /// </summary>
    IEnumerator bounce ()
    {
        canBounce = true;
        yield return new WaitForSeconds (1);
        canBounce = false;
    }
    
    public void RandomizeTurn ()
    {
        // The integer Random.Range excludes its maximum, so randomChoice is 1 or 2. Half the time
        // the pitch gets a new value in [-45, 44], and otherwise the heading is kept.
        randomChoice = Random.Range (1, 3);
        if (randomChoice == 1) {
            myT.localEulerAngles = new Vector3 (Random.Range (-45, 45), myT.localEulerAngles.y, myT.localEulerAngles.z);
        }
        rdmLimit=0;
    }




    void LateUpdate ()
    {
        // Clears roll, both as an Euler angle and on the rotation's z component, then pins local x
        // to -3 so that physics can't move the fish off its plane.
        this.myT.localEulerAngles = new Vector3 (this.myT.localEulerAngles.x, this.myT.localEulerAngles.y, 0);

        Quaternion rotq = this.myT.rotation;
        rotq.z = 0;
        this.myT.rotation = rotq;
        var posv = this.myT.localPosition;
        posv.x = -3;
        this.myT.localPosition = posv;
    }

    /// <summary>
    /// Declared as a coroutine so the strive branch can wait; every other branch finishes in the
    /// frame of entry.
    /// </summary>
    IEnumerator OnTriggerEnter (Collider other)
    {
        if (other.gameObject.name == "betweenerFish" ||
		    other.gameObject.name == "wallL" ||
		    other.gameObject.name == "wallR" ||
		    other.gameObject.name == "backNet") { 
						// Flips the heading about y: any yaw below 180 becomes 180, and any other
						// yaw becomes 0.
						if (myT.localEulerAngles.y < 180) {
								myT.localEulerAngles = new Vector3 (myT.localEulerAngles.x, 180, myT.localEulerAngles.z);
						} else {
								myT.localEulerAngles = new Vector3 (myT.localEulerAngles.x, 0, myT.localEulerAngles.z);
						}

				}

        
        if (other.gameObject.name == "wallD" ||
		    other.gameObject.name == "wallU") {
            RandomizeTurn ();
        }

        // Moves the jumbling marker to this fish before the eating check, so it moves even when
        // the fish survives.
        if (other.gameObject.name == "sharkNose") {
            targetObject.transform.position = gameObject.transform.position;
            eatingInterval = sharkNose.GetComponent<sharkNoseS> ().eatingInterval;
            if (eatingInterval) {
                // Adds to the controller's death count, which shows the lose screen at six.
                controller.GetComponent<controllerS> ().deadFish = controller.GetComponent<controllerS> ().deadFish + 1;
                Destroy (gameObject);
            }
        }

        // Entering collectR marks the fish saved and entering collectL unmarks it; bubbles are
        // released on either entry.
        if (other.gameObject.name == "collectR") {
            fishnet.SendMessage ("releaseSomeBubbles");
            if (savedFishes == 0) {
                savedFishes = 1;
                controller.GetComponent<controllerS> ().savedFishes = controller.GetComponent<controllerS> ().savedFishes + 1;
            }
        }
        
        if (other.gameObject.name == "collectL") {
            fishnet.SendMessage ("releaseSomeBubbles");

            if (savedFishes == 1) {
                savedFishes = 0;
                controller.GetComponent<controllerS> ().savedFishes = controller.GetComponent<controllerS> ().savedFishes - 1;
            }
        }
        // Fast fish reverse and sprint at 8 for one second, then drop back to 6.
        if (other.gameObject.name == "strive" && fast) {
            mySpeed = 8;
            if (myT.localEulerAngles.y < 180) {
                myT.localEulerAngles = new Vector3 (myT.localEulerAngles.x, 180, myT.localEulerAngles.z);
            } else {
                myT.localEulerAngles = new Vector3 (myT.localEulerAngles.x, 0, myT.localEulerAngles.z);
            }
            yield return new WaitForSeconds (1);
            mySpeed = 6;
        }



    }
    
    void OnTriggerStay (Collider other)
    {
        if (other.gameObject.name == "strive") {
            inDmesh = true;
        }

        // A fish inside both strive and fishSurrender stops being driven and turns kinematic until
        // it leaves fishSurrender.
        if (other.gameObject.name == "fishSurrender" && inDmesh) {
            outOfTank = true;
            rigidbody.isKinematic = true;
        }
        
        
    }
    
    
    void OnTriggerExit (Collider other)
    {
        if (other.gameObject.name == "strive") {
            inDmesh = false;
        }
        if (other.gameObject.name == "fishSurrender") {

            outOfTank = false;
            rigidbody.isKinematic = false;
        }
        
    }

    public void Main ()
    {
        // Plays the swim clip at 0.3 of normal speed and the strive clip at normal speed.
        animation ["swim"].speed = 0.3f;
        animation ["strive"].speed = 1.0f;

    }
}
