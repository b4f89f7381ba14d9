/*
 * Declares an empty MonoBehaviour component that has no fields or behaviour.
 */
using UnityEngine;
using iGUI;

public class IABManager : MonoBehaviour {



}
