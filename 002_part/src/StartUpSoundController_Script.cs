/*
 * Declares a behaviour with no fields or methods, so it has no effect.
 */
using UnityEngine;

public class StartUpSoundController_Script : MonoBehaviour {
}
