/*
 * Replays the bird animation each time a meow touches the bird and clears the animator's play flag
 * once no meow has come for 2.7 seconds.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
    private void Start() {
        GetComponent<Animator>().SetBool("play", false);
    }
    private void OnTriggerEnter2D(Collider2D c) {
        if (c.gameObject.tag == "Meow") {

            // Restarts state "an" at normalized time 0, so every meow replays it from the
            // beginning even while it is already running.
            GetComponent<Animator>().Play("an", -1, 0f);
            GetComponent<Animator>().SetBool("play", true);
            // Clears the play flag 2.7 seconds after the last meow.
            CancelInvoke("StopAnim");
            Invoke("StopAnim", 2.7f);
            CatController.cat.GetComponent<CatController>().PlaySound(5);
        }
    }

    private void StopAnim() {
        GetComponent<Animator>().SetBool("play", false);

    }
}
