/*
 * Holds one public integer that can be set per object in the inspector.
 */
using UnityEngine;

public class mNumber : MonoBehaviour {
    public int number;
}
