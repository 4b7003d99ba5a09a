// Stand-in for 2D Toolkit: the 2D camera; its Camera is the one on the same object (`.camera`).
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
