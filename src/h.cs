/*
 * A static GameScripts reference, null until set, shared by the other scripts.
 */
using UnityEngine;

public class h : MonoBehaviour
{
    public static GameScripts script = null;
}
