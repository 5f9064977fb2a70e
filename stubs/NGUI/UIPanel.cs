// Stand-in for NGUI's UIPanel: keeps the panel's alpha; no rendering.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}
