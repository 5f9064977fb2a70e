// Stand-in for NGUI's UIButton: the scripts only keep lists of them.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
