using UnityEngine;

/// <summary>
/// Restricts this camera's rendering to the screen area between the two corner transforms,
/// as seen by the source camera, and scales its orthographic size to match.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Screen points have their origin at the bottom-left, so the bottom-right corner gives
            // the rect's y and the top-left gives its top edge.
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Converts the corners to a normalized viewport. For example, on a 1000x500 screen
            // with tl (100,400) and br (600,100) the rect is (0.1, 0.2, 0.5, 0.6).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // The orthographic size follows the rect height, so with fullSize 1 and height 0.6 the
            // size is 0.6.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
