/*
 * Empty MonoBehaviour component whose explicit constructor does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADcolonyHelper : MonoBehaviour {
    public ADcolonyHelper () {
    }
}
