/*
 * Trigger that, when a collider tagged "Meow" enters, sends this bell's number to the shared
 * sequence checker and plays the cat sound at index code - 1, so bell 1 plays clip 0.
 */
using UnityEngine;

public class Bell : MonoBehaviour {
    [SerializeField] private int code;

    private void OnTriggerEnter2D(Collider2D c) {
        if (c.gameObject.tag == "Meow") {
            BellsManager.bellsManager.InsertCode(code);
            CatController.cat.GetComponent<CatController>().PlaySound(code - 1);
        }
    }
}
