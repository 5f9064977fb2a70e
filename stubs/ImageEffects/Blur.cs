// Stand-in for Unity's standard-assets Blur image effect: a component that can be turned on and off; no rendering.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
    }
}
