using UnityEngine;

/// <summary>
/// Empty component; TPSCamera only switches it on and off.
/// </summary>
public class UIShowName : MonoBehaviour {

}
