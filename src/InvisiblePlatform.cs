/*
 * Makes the MeshRenderer's enabled state follow IsVisibilityActive, applied once in Start and
 * re-checked every frame in Update, so flipping the flag at runtime shows or hides the platform.
 */
using UnityEngine;

public class InvisiblePlatform : MonoBehaviour {
    public bool IsVisibilityActive;
    void Start() {
        if (IsVisibilityActive && !GetComponent<MeshRenderer>().isVisible) {
            GetComponent<MeshRenderer>().enabled = true;
        }
        else if (!IsVisibilityActive && GetComponent<MeshRenderer>().enabled) {
            GetComponent<MeshRenderer>().enabled = false;
        }
    }

    void Update() {
        // A disabled renderer is never visible, so this re-enables it.
        if (IsVisibilityActive && !GetComponent<MeshRenderer>().isVisible) {
            GetComponent<MeshRenderer>().enabled = true;
        }
        else if (!IsVisibilityActive && GetComponent<MeshRenderer>().enabled) {
            GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
