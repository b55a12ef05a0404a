/*
 * When a collider tagged "Pot" enters, the pot gets the broken sprite, stops taking part in
 * physics, and the break is recorded in a static flag. The linked door is also kept from
 * auto-closing, and the intact and broken scene objects are swapped.
 */
using UnityEngine;

public class BrakeThePot : MonoBehaviour {
    [SerializeField] private Sprite brokenPot;
    [SerializeField] private Window door;
    [SerializeField] private GameObject toDisAble;
    [SerializeField] private GameObject broken;
    /// <summary>
    /// Static so that VaseDoor can read it without a reference; nothing in the shown code resets it
    /// after it becomes true.
    /// </summary>
    public static bool isBoken = false;


    private void OnTriggerEnter2D(Collider2D c) {

        if (c.gameObject.tag == "Pot") {
            CatController.cat.GetComponent<CatController>().PlaySound(13);
            c.GetComponent<SpriteRenderer>().sprite = brokenPot;
            c.GetComponent<Rigidbody2D>().simulated = false;
            isBoken = true;
            door.autoClose = false;
            toDisAble.active = false;
            broken.active = true;

        }
    }
}
