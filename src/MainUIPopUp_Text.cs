/*
 * A component with empty Start and Update methods, so attaching it changes nothing.
 */
using UnityEngine;

public class MainUIPopUp_Text : MonoBehaviour {
    void Start() {
    }

    void Update() {
    }
}
