// Stand-in of the outside bloom-and-flares image effect: the headless engine renders nothing, so it only marks the camera it sits on.
using UnityEngine;

public class BloomAndFlares : MonoBehaviour
{
}
