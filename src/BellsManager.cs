/*
 * Keeps the five most recent bell numbers in a sliding window and shows the golden bell when they
 * equal the configured five-number sequence.
 */
using UnityEngine;

public class BellsManager : MonoBehaviour {
    public static BellsManager bellsManager;
    [SerializeField] private GameObject goldenBell;
    [SerializeField] private int[] his = new int[5];
    [SerializeField] private int[] code = new int[5];

    private void Awake() {
        bellsManager = this;
    }

    public void InsertCode(int i) {
        // Shifts the history left so his[4] holds the newest entry; for example, history 1,2,3,4,5
        // followed by input 6 becomes 2,3,4,5,6.
        his[0] = his[1];
        his[1] = his[2];
        his[2] = his[3];
        his[3] = his[4];
        his[4] = i;
        // Compares oldest to newest and returns at the first mismatch, so the golden bell is
        // activated only when all five positions match.
        for (int a = 0; a < 5; a++) {
            if (his[a] != code[a]) {
                return;
            }
        }

        goldenBell.active = true;
    }
}
