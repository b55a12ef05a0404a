/*
 * Runs an NPC conversation through the shared next button held by ChatManager. When the player
 * enters, step 0's click event is put on the button; each click runs the current step's event and
 * advances through ButtProg. A meow touching the chat presses the button on the player's behalf if
 * the button is showing. When the player leaves, the button is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour {
    /// <summary>
    /// One click event per dialogue step; the button's onClick is replaced with the entry for the
    /// current step.
    /// </summary>
    [SerializeField] private List<Button.ButtonClickedEvent> events = new List<Button.ButtonClickedEvent>();
    [SerializeField] private GameObject text;
    [SerializeField] private Transform textHolder;
    /// <summary>
    /// Index of the current step in events; it is reset to 0 each time the player enters.
    /// </summary>
    public int i;


    private void Start() {

    }

    private void ActivateChat() {
        i = 0;
        ChatManager.myChatManager.nextButton.gameObject.active = true;
        SetButton();
    }

    public void Print(string s) {
        // Clones the text prefab and parents it with worldPositionStays false, so the line takes
        // its placement from textHolder.
        var textt = Instantiate(text, text.transform.position, Quaternion.identity).transform;
        textt.SetParent(textHolder, false);
        textt.GetComponent<Text>().text = s;
        // Each printed line sets the talking animation flag for 2 seconds.
        StartCoroutine(Talk());
    }

    public void ButtProg() {
        // Advances while a later entry exists; with 3 events, clicks at i = 0 and i = 1 advance,
        // and the click at i = 2 hides the button.
        if (i < events.Count-1) {
            i++;
            SetButton();
        }
        else {

            DisactivateChat();
        }
    }

    private void SetButton() {
        // Drops the runtime listeners of the event currently on the button before the next step's
        // event is swapped in.
        ChatManager.myChatManager.nextButton.onClick.RemoveAllListeners();
        ChatManager.myChatManager.nextButton.onClick = events[i];
        // ButtProg is attached so that a click also moves the conversation forward.
        ChatManager.myChatManager.nextButton.onClick.AddListener(ButtProg);
    }

    public void first() {
        Debug.Log("1");
    }

    IEnumerator Talk() {
        GetComponent<Animator>().SetBool("is", true);
        yield return new WaitForSeconds(2f);
        GetComponent<Animator>().SetBool("is", false);

    }

    public void sec() {
        Debug.Log("2");
    }

    private void DisactivateChat() {
        ChatManager.myChatManager.nextButton.gameObject.active = false;
        Debug.Log("disac");
    }

    private void OnTriggerEnter2D(Collider2D c) {
        if (c.gameObject.tag == "Player") {
            ActivateChat();
        }

        if (c.gameObject.tag == "Meow") {
            Click();
        }
    }

    private void Click() {
        // Only presses while the button is showing, which is between the player entering and
        // leaving or the last step ending.
        if (ChatManager.myChatManager.nextButton.gameObject.active) {
            ChatManager.myChatManager.nextButton.onClick.Invoke();
        }
    }

    private void OnTriggerExit2D(Collider2D c) {
        if (c.gameObject.tag == "Player") {
            DisactivateChat();
        }
    }
}
