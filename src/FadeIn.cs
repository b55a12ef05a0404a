/*
 * Fades a sprite toward opaque and then loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeIn : MonoBehaviour {
    public void Fadein(SpriteRenderer s) {
        StartCoroutine(fade(s));
    }

    IEnumerator fade(SpriteRenderer s) {
        // Alpha follows a * 1.01 + 0.01 every 0.02 seconds, which from 0 is 1.01^n - 1, so it
        // passes 0.98 after 69 steps, about 1.4 seconds.
        while (s.color.a < 0.98) {
            s.color = new Color(s.color.r, s.color.g, s.color.b,s.color.a * 1.01f + 0.01f);
            yield return new WaitForSeconds(0.02f);
        }

        Application.LoadLevel(Application.loadedLevel + 1);

    }
}
