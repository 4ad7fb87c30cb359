/*
 * At wake, enables this object's Animator half the time: Random.Range(0, 2) yields 0 or 1.
 */
using UnityEngine;

public class JRandomAnimator : MonoBehaviour {

	void Awake () {
        if (GetComponent<Animator>()) {
            int i = Random.Range(0, 2);
            if (i == 1) {
                GetComponent<Animator>().enabled = true;
            }
        }
	}
}
