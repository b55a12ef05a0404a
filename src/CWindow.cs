/*
 * Creates a copy of the prefab at this object's position and rotation each time Spawn is called.
 */
using UnityEngine;

public class CWindow : MonoBehaviour {
    [SerializeField] private GameObject toSpawn;
    public void Spawn() {
        Instantiate(toSpawn, transform.position, transform.rotation);
    }
}
