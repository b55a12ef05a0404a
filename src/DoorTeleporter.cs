/*
 * Moves the cat to a fixed point when a meow reaches this trigger while its door is open and has
 * stopped auto-closing.
 */
using UnityEngine;

public class DoorTeleporter : MonoBehaviour {
    [SerializeField] private Window myDoor;
    [SerializeField] private Vector2 teleportTo;

    private void OnTriggerEnter2D(Collider2D c) {
        // autoClose is false here only once something such as Couple or BrakeThePot has turned it
        // off, or on pie windows.
        if (c.gameObject.tag == "Meow" && !myDoor.autoClose && myDoor.isOpen) {
            CatController.cat.transform.position = teleportTo;
        }
    }
}
