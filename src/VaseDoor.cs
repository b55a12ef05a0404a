/*
 * Spawns a vase figure whose animator shows the broken or whole state depending on whether the pot
 * was broken; a whole figure is removed after 5 seconds.
 */
using UnityEngine;

public class VaseDoor : MonoBehaviour {
    [SerializeField] private GameObject vaseman;

    public void Spawn() {
        var obj = Instantiate(vaseman, vaseman.transform.position, Quaternion.identity);
        obj.GetComponent<Animator>().SetBool("isBroken", BrakeThePot.isBoken);
        if (!BrakeThePot.isBoken)
            Destroy(obj, 5f);
    }
}
