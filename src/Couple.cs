/*
 * Watches two windows, and once both are open at the same time it holds them open, spawns a figure
 * at each one and reveals the love object 2.4 seconds later.
 */
using UnityEngine;

public class Couple : MonoBehaviour {
    [SerializeField] private Window door1;
    [SerializeField] private Window door2;
    [SerializeField] private GameObject LoveObj;
    [SerializeField] private GameObject hepMan;
    [SerializeField] private GameObject hepWoman;

    public void CheckWindows() {
        // Uses isOpenC, which OpenWindow sets immediately, unlike isOpen, which is set through an
        // Invoke.
        if (door1.isOpenC && door2.isOpenC) {
            Love();
        }
    }

    public void Love() {
        Debug.Log("love");
        // With autoClose off, any pending CloseWindow does nothing, so both windows stay open.
        door1.autoClose = false;
        door2.autoClose = false;
        Instantiate(hepMan, door2.transform.position, Quaternion.identity);
        Instantiate(hepWoman, door1.transform.position, Quaternion.identity);
        Invoke("ActivateLove", 2.4f);
    }

    public void ActivateLove() {
        LoveObj.active = true;
    }
}
