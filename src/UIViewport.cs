/*
 * Each LateUpdate, this fits the camera's viewport to the screen rectangle that sourceCamera sees
 * between two world markers, and scales its orthographic size to match. The camera is turned off
 * while topLeft is inactive.
 */
using UnityEngine;
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
  public Camera sourceCamera;
  public Transform topLeft;
  public Transform bottomRight;
  public float fullSize = 1f;

  private Camera mCam;

  void Start ()
  {
    mCam = GetComponent<Camera>();

    if (sourceCamera == null)
    {
      sourceCamera = Camera.main;
    }
  }

  void LateUpdate ()
  {
    if (topLeft != null && bottomRight != null)
    {
      if (topLeft.gameObject.activeInHierarchy)
      {
        Vector3 pos = sourceCamera.WorldToScreenPoint(topLeft.position);
        Vector3 pos1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

        // The rect is normalized to 0–1. For example, on a 1000×500 screen with pos (100,400) and
        // pos1 (300,200), the rect is x 0.1, y 0.4, width 0.2, height 0.4; y comes from pos1
        // because screen y grows upward.
        Rect rect = new Rect(pos.x / Screen.width, pos1.y / Screen.height,
          (pos1.x - pos.x) / Screen.width, (pos.y - pos1.y) / Screen.height);

        // Scaling by the viewport height keeps the same world units per screen pixel as a
        // full-screen camera of size fullSize.
        float size = fullSize * rect.height;

        if (rect != mCam.rect)
        {
          mCam.rect = rect;
        }

        if (mCam.orthographicSize != size)
        {
          mCam.orthographicSize = size;
        }

        mCam.enabled = true;
      }
      else
      {
        mCam.enabled = false;
      }
    }
  }
}
