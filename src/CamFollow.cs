/*
 * Moves the camera toward the target by a fixed fraction every physics step, with z kept at -10.
 */
using System;
using UnityEngine;


[Serializable]
public class CamFollow : MonoBehaviour {
    [SerializeField] private float lerp = 0.02f;
    [SerializeField] private Transform target;

    private void FixedUpdate() {
        var targetCamPos = new Vector3(target.position.x, target.position.y, -10);
        // With lerp 0.02, each step closes 2% of the remaining gap, so the camera eases in and
        // only approaches the target asymptotically.
        transform.position = Vector3.Lerp(transform.position, targetCamPos, lerp);

    }
}
