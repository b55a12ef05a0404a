/*
 * Hub for the player cat. It stores its own GameObject in a static field that other scripts use to
 * call PlaySound, and it spawns a meow object when the meow key is pressed. Pickups are handled by
 * tag: pies give a timed speed boost, "Love" raises jump height and "Bell" sets hasBell. Pie
 * boosts are timed with Invoke and a queue, so overlapping pies stack and expire in the order they
 * were picked up.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatController : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; Bell, Bird, Window and the other scripts reach the cat only through this
    /// field.
    /// </summary>
    public static GameObject cat;
    [SerializeField] private float pieSpeedBoost = 4f;
    [SerializeField] private float loveJumpBoost = 3f;
    [SerializeField] private Vector2 cornerUpOffset;
    [SerializeField] private Vector2 cornerDownOffset;
    [SerializeField] private Controller2D controller2D;
    [SerializeField] private List<AudioClip> sounds = new List<AudioClip>();
    [SerializeField] private KeyCode meowKey;
    [SerializeField] private GameObject meowObj;
    private GameObject pie;
    private readonly Queue<GameObject> pies = new Queue<GameObject>();
    [SerializeField] private GameObject sounder;
    [SerializeField] private GameObject speedEffect;

    public bool hasBell;

    private void Awake() {
        cat = gameObject;
    }

    private void Update() {
        if (controller2D.isJumping && controller2D.isMoving) {
            CornerControl();
        }

        if (Input.GetKeyDown(meowKey)) Meow();
    }

    public void PlaySound(int i) {
        // Each call spawns its own sounder so clips can overlap; the copy is destroyed after 10
        // seconds, which stops any clip longer than that.
        GameObject t = Instantiate(sounder, transform.position, transform.rotation);
        t.GetComponent<AudioSource>().clip = sounds[i];
        t.GetComponent<AudioSource>().Play();
        Destroy(t, 10f);
    }

    public void CornerControl() {
        // Both rays start at offsets multiplied by localScale and point along its x sign, so they
        // flip with the cat's facing and look 0.1 units ahead.
        RaycastHit2D upChck = Physics2D.Raycast((Vector2)transform.position + cornerUpOffset * (Vector2)transform.localScale, (Vector2)transform.localScale*Vector2.right, 0.1f);
        Debug.DrawRay((Vector2)transform.position + cornerUpOffset * (Vector2)transform.localScale, (Vector2)transform.localScale * Vector2.right, Color.yellow);

        RaycastHit2D downChck = Physics2D.Raycast((Vector2)transform.position + cornerDownOffset * (Vector2)transform.localScale, (Vector2)transform.localScale * Vector2.right, 0.1f);
        Debug.DrawRay((Vector2)transform.position + cornerDownOffset * (Vector2)transform.localScale, (Vector2)transform.localScale * Vector2.right, Color.yellow);

        // A hit at the lower ray with nothing at the upper one means a ledge corner is just ahead;
        // the method only logs in that case.
        if (downChck.collider != null && upChck.collider == null) {
            Debug.Log("I will get there");
        }
    }

    private void Meow() {
        PlaySound(9);
        Instantiate(meowObj, transform.position, Quaternion.identity);
    }

    private void OnTriggerEnter2D(Collider2D c) {
        if (c.gameObject.tag == "Pie") {
            // Stored in a field because ActivatePie reads the pie from here rather than taking it
            // as a parameter.
            pie = c.gameObject;
            ActivatePie();
            PlaySound(14);
        }
    }
     void OnCollisionEnter2D(Collision2D c) { 
         
        if (c.gameObject.tag == "Love") {
            // Adds permanently to the controller's jump velocity, so each Love picked up stacks
            // with the earlier ones.
            controller2D.jumpHieght += loveJumpBoost;
            Destroy(c.gameObject);
            PlaySound(14);
        }
        if (c.gameObject.tag == "Bell") {
             hasBell = true;
             Destroy(c.gameObject);
             PlaySound(14);
         }
    }

    /// <summary>
    /// Adds the speed boost for 6 seconds and hides the pie, which comes back when the boost ends.
    /// Each pie comes back when its own boost ends.
    /// </summary>
    private void ActivatePie() {
        controller2D.maxSpeed += pieSpeedBoost;
        pie.SetActive(false);
        // The queue order matches the order of the Invoke calls, so the first pending
        // DisactivatePie brings back the earliest pie.
        pies.Enqueue(pie);
        // With the default boost of 4, two pies taken within 6 seconds raise maxSpeed by 8, and
        // each pending call later subtracts 4.
        Invoke("DisactivatePie", 6f);
        speedEffect.active = true;
    }

    private void DisactivatePie() {
        controller2D.maxSpeed -= pieSpeedBoost;
        // Reactivates the oldest hidden pie, making it collectable again.
        pies.Dequeue().active = true;
        pie = null;
        speedEffect.active = false;
    }
}
