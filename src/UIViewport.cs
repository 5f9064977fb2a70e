/*
 * Each frame, projects two marker transforms through the source camera into screen space and turns
 * them into this camera's normalized viewport rect. It scales the orthographic size by the rect's
 * height so content keeps its apparent size. The camera is switched off while topLeft is inactive,
 * and left unchanged if either marker is unset.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make its render area override the parent panel's clipping area, allowing for
/// a full-screen viewport effect. A typical use would be to attach one to a camera, then create its clone, set it as a child
/// of that camera, then attach a panel to it, set render queue to 3000, and parent some widgets to it.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if(topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so the bottom-right marker supplies the rect's y.
				// Example: on a 1000×500 screen, tl=(200,400) and br=(600,100) give the rect (0.2,
				// 0.2, 0.4, 0.6).
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

					// With the example rect, the size becomes fullSize × 0.6.
					float final = fullSize * rect.height;

				// Values are compared before being set, so unchanged frames write nothing.
				if (rect != mCam.rect) mCam.rect = rect;
				
				if (mCam.orthographicSize != final) mCam.orthographicSize = final;

				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
