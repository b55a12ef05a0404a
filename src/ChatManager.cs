/*
 * Publishes the scene's single next button through a static instance set in Awake, which every
 * Chat uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatManager : MonoBehaviour {
    public static ChatManager myChatManager;
    public Button nextButton;

    void Awake() {
        myChatManager = this;
    }

    void Update() {
    }
}
