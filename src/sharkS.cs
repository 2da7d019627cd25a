/*
 * Drives the shark through two phases. After sharkJumpFun, a jump phase slows the forward drift
 * and pitches the shark until slow runs out. It then moves to a swim phase that cruises forward
 * and steers by timed wall flags, by the food flag, and by the incre counter. incre cycles through
 * 0 to 600: below 200 the shark turns toward yaw 180, and above 500 it turns toward the object
 * named jumbling. striveFun pauses forward motion and restarts that cycle. LateUpdate pins local x
 * and clamps y and z.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class sharkS : MonoBehaviour
{
    public bool turnL;
    public bool turnR;
    public bool turnU;
    public int swimSpeed;
    public int incre;
    public GameObject target;
    public int randomValue;
    public float rdmLimit;
    public GameObject sharkNose;
    public bool food;
    public bool isFollowing;
    public bool striving;
    public bool sharkJump;
    public bool sharkSwim;
    public float slow;      
    public bool startDisturbance;
    public GameObject fishnet;        
    public AudioClip sndSharkJump;
    public bool jumpSndTrig;
    public ParticleEmitter bubblesSahark;
    private Transform myT;
    public float radius;
    public float power;
    public GameObject[] fishes;
    public int explosionCountdown;
    public virtual void Start()
    {
        this.myT = this.transform;
                
        this.fishnet = GameObject.Find("fishnet");
                
        this.sharkSwim = false;
                
        this.sharkJump = false;
                
        this.slow = 25;
                
        // target is the object named jumbling; it is used both when food is set and in the high
        // part of the incre cycle.
        this.target = GameObject.Find("jumbling");
                
        this.radius = 30;
                
        this.power = 75;
    }

    public virtual void explodeFishes()
    {
        // Every allFishes-tagged object gets "bounce"; then every rigidbody within radius 30 is
        // pushed by force 75, which falls off with distance.
        this.explosionCountdown = 5;
        this.fishes = GameObject.FindGameObjectsWithTag("allFishes");
        for (int i = 0; i < fishes.Length; i++)
        {
            fishes[i].SendMessage("bounce");
        }
        Vector3 explosionPos = myT.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hitCollider in colliders)
        {
            Rigidbody rb = hitCollider.rigidbody;
            if (rb != null)
            {
                rb.AddExplosionForce(power, explosionPos, radius, 0);
            }
        }
    }

    public virtual void Update()
    {
        // The int cast drops the fraction every frame: from 10 with a 1/60 second step, 12.5
        // becomes 12, so the real rate depends on frame time.
        this.incre = (int)(this.incre + 150 * Time.deltaTime);
        if (this.incre > 600)
        {
            this.incre = 0;
        }
        if (this.sharkJump)
        {
            // slow starts at 25 and loses 13 per second, so the jump lasts about 1.9 seconds while
            // pitching at -15 degrees per second.
            if (this.slow > 0)
            {
                this.slow -= 13 * Time.deltaTime;
                this.myT.Translate(0, 0, Time.deltaTime * this.slow);
                this.myT.Rotate(Time.deltaTime * -15, 0, 0);
            }
            else
            {
                this.sharkJump = false;
                this.sharkSwim = true;
                // bubblesSahark must be assigned for the jump to end without a null reference.
                this.bubblesSahark.emit = false;
            }
        }
        if (this.sharkSwim)
        {
            // Fixed yaw headings: rotL faces 180, rotR faces 0 and rotU faces -90 degrees.
            Quaternion rotL = Quaternion.Euler(Vector3.up * 180);
            Quaternion rotR = Quaternion.Euler(Vector3.up * 0);
            Quaternion rotU = Quaternion.Euler(Vector3.up * -90);
            if (this.turnL)
            {
                // Slerp with 5 times deltaTime closes a share of the remaining angle each frame,
                // so turning eases in rather than taking a fixed time; later Slerps in this method
                // start from the result of earlier ones.
                this.myT.rotation = Quaternion.Slerp(this.myT.rotation, rotL, 5 * Time.deltaTime);
            }
            if (this.turnR)
            {
                this.myT.rotation = Quaternion.Slerp(this.myT.rotation, rotR, 5 * Time.deltaTime);
            }
            if (this.turnU)
            {
                this.myT.rotation = Quaternion.Slerp(this.myT.rotation, rotU, 5 * Time.deltaTime);
            }
            if (this.striving)
            {
                this.myT.Translate(0, 0, Time.deltaTime * 0);
            }
            if (!this.striving)
            {
                this.myT.Translate(0, 0, Time.deltaTime * 9);
            }
            if (this.food)
            {
                // While food is set, the shark turns toward the target faster (factor 9 instead of
                // 5).
                Quaternion lookRot = Quaternion.LookRotation(this.target.transform.position - this.myT.position);
                this.myT.rotation = Quaternion.Slerp(this.myT.rotation, lookRot, 9 * Time.deltaTime);
            }
            if (!this.food)
            {
                // Between 200 and 500 neither branch runs, so the shark keeps its heading.
                if (this.incre > 500)
                {
                    Quaternion lookRot = Quaternion.LookRotation(this.target.transform.position - this.myT.position);
                    this.myT.rotation = Quaternion.Slerp(this.myT.rotation, lookRot, 5 * Time.deltaTime);
                }
                if (this.incre < 200)
                {
                    this.myT.rotation = Quaternion.Slerp(this.myT.rotation, rotL, 5 * Time.deltaTime);
                }
            }
        }
    }

    public virtual void LateUpdate()
    {
        // x is pinned to -3 in every phase; the y clamp of -12 to 2 applies only while swimming,
        // so a jump can rise above it.
        Vector3 localPos = this.myT.localPosition;
        localPos.x = -3;
        this.myT.localPosition = localPos;
        if (this.sharkSwim)
        {
            if (this.myT.position.y > 2)
            {
                Vector3 pos = this.myT.position;
                pos.y = 2;
                this.myT.position = pos;
            }
            if (this.myT.position.y < -12)
            {
                Vector3 pos = this.myT.position;
                pos.y = -12;
                this.myT.position = pos;
            }
        }
        // z stays within -8 to 9 in every phase.
        if (this.myT.position.z < -8)
        {
            Vector3 pos = this.myT.position;
            pos.z = -8;
            this.myT.position = pos;
        }
        if (this.myT.position.z > 9)
        {
            Vector3 pos = this.myT.position;
            pos.z = 9;
            this.myT.position = pos;
        }
    }

    public virtual void RollRandomValue()
    {
        // The integer Range excludes its maximum, so the result is 1 to 9.
        this.randomValue = UnityEngine.Random.Range(1, 10);
        this.rdmLimit = 0;
    }

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        // Each wall flag stays set for one second and then clears; a collider matches at most one
        // of these names, so one branch runs.
        if (other.gameObject.name == "wallU")
        {
            this.turnU = true;
            yield return new WaitForSeconds(1);

            this.turnU = false;
        }
        if (other.gameObject.name == "wallL")
        {
            this.turnL = true;
            yield return new WaitForSeconds(1);

            this.turnL = false;
        }
        if (other.gameObject.name == "betweenerFish")
        {
            this.turnR = true;
            yield return new WaitForSeconds(1);

            this.turnR = false;
        }
        if (other.gameObject.name == "wallD")
        {
            this.turnU = true;
            yield return new WaitForSeconds(1);

            this.turnU = false;
        }
        if (other.gameObject.name == "strive")
        {
        }
        if (other.gameObject.name == "backNet")
        {
            // localEulerAngles gives 0 to 360, so a yaw of 90 becomes 180 and 270 becomes 0,
            // reversing the travel direction.
            Vector3 angles = this.myT.localEulerAngles;
            if (angles.y < 180)
            {
                angles.y = 180;
            }
            else
            {
                angles.y = 0;
            }
            this.myT.localEulerAngles = angles;
        }
    }

    /// <summary>
    /// Starts the jump one second after being called and fires explodeFishes at the same moment.
    /// </summary>
    public virtual IEnumerator sharkJumpFun()
    {
        yield return new WaitForSeconds(1);

        AudioSource.PlayClipAtPoint(this.sndSharkJump, this.myT.position);
        this.sharkJump = true;
        this.explodeFishes();
    }

    public virtual IEnumerator striveFun()
    {
        this.striving = true;
        this.animation.Play("strive");
        // Resetting incre puts the cycle back in its low band, so after striving the shark first
        // turns toward yaw 180.
        this.incre = 0;
        yield return new WaitForSeconds(0.5f);

        this.striving = false;
        this.animation.Play("swim");
    }

    /// <summary>
    /// Clears food 0.1 seconds after playing the food clip.
    /// </summary>
    public virtual IEnumerator eat()
    {
        this.animation.Play("food");
        yield return new WaitForSeconds(0.1f);

        this.food = false;
    }

    public virtual void Main()
    {
        this.animation["swim"].speed = 0.3f;
        this.animation["foodL"].speed = 0.2f;
        this.animation["food"].speed = 0.2f;
        this.animation["strive"].speed = 1;
        this.animation["jump"].speed = 0.1f;
    }
}
