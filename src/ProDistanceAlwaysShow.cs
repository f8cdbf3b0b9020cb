/*
 * An empty component with no fields or behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

public class ProDistanceAlwaysShow : MonoBehaviour {

}
