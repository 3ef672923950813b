/*
 * Fits this camera's viewport to the screen rectangle spanned by two world-space markers, as seen
 * from a source camera. It also scales the orthographic size to that rectangle's height. Start
 * falls back to the main camera, and LateUpdate recomputes the fit each frame once movement has
 * finished.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;
    void Start()
    {
        mCam = camera;

        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // The rectangle is in normalized screen units, and its y origin comes from br because
            // screen y grows upward. For example, on a 1000x500 screen with tl (100,400) and br
            // (300,100), the rect is (0.1, 0.2, 0.2, 0.6).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // With fullSize 1 and a rect height of 0.6, the orthographic size becomes 0.6.
            float ratio = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != ratio) mCam.orthographicSize = ratio;
        }
    }
}
