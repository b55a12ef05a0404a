/*
 * A window that opens when touched by a meow, or only when the cat has the bell if bellLock is
 * set. Opening swaps the sprite, fires the open event, plays a sound and, on pie windows, drops a
 * pie. When autoClose is set, the window closes after a delay, unless autoClose has been turned
 * off in the meantime, which other scripts do to hold it open. isOpenC is set at the moment of
 * opening, while isOpen is set through a zero-delay Invoke.
 */
using UnityEngine;
using UnityEngine.Events;

public class Window : MonoBehaviour {
    [SerializeField] private Sprite closedWindow;
    [SerializeField] private Sprite openWindow;
    [SerializeField] private float autoCloseDelay = 1.5f;
    [SerializeField] private UnityEvent onOpenEvent;
    [SerializeField] private UnityEvent onCloseEvent;

    public bool bellLock;

    public bool autoClose;

    public bool isOpen = false;
    public bool isOpenC = false;

    public bool isPieable;
    [SerializeField] private GameObject pie;


    void Start() {
        // Pie windows never auto-close, and because the isOpen check then blocks reopening, each
        // one drops a single pie.
        if (isPieable) autoClose = false;
    }
    private void OnTriggerEnter2D(Collider2D c) {
        if (c.gameObject.tag == "Meow" && !isOpen) {
            if (!bellLock) OpenWindow();
            if (bellLock && CatController.cat.GetComponent<CatController>().hasBell) {
                OpenWindow();

            }
        }
    }

    public void OpenWindow() {
        GetComponent<SpriteRenderer>().sprite = openWindow;
        if (autoClose) {
            Invoke("CloseWindow", autoCloseDelay);
        }

        // A zero-delay Invoke sets isOpen at a later point, not within this call.
        Invoke("MarkAsOpen", 0f);
        isOpenC = true;
        onOpenEvent.Invoke();
        if (isPieable) {
            Instantiate(pie, transform.position + Vector3.down * 0.375f, transform.rotation);
        }
        CatController.cat.GetComponent<CatController>().PlaySound(12);

    }

    public void MarkAsOpen() {
        isOpen = true;
    }

    public void CloseWindow() {
        // autoClose is checked again because it may have been cleared after the close was
        // scheduled, which is how Couple and BrakeThePot keep a window open.
        if (autoClose) {
            GetComponent<SpriteRenderer>().sprite = closedWindow;
            onCloseEvent.Invoke();
            isOpen = false;
            isOpenC = false;
            CatController.cat.GetComponent<CatController>().PlaySound(11);
        }
    }
}
