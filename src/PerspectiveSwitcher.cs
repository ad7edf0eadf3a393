/*
 * Builds orthographic and perspective projection matrices from the screen aspect and starts the
 * camera in perspective. It then asks the MatrixBlender to blend toward either matrix, and
 * MoveToOrtho first rebuilds the orthographic matrix for a new size.
 */
using UnityEngine;

[RequireComponent(typeof(MatrixBlender))]
public class PerspectiveSwitcher : MonoBehaviour
{
    public float fov = 45f;
    public float near = 0.3f;
    public float far = 1000f;
    public float orthographicSize = 5f;

    Matrix4x4 ortho, perspective;
    float aspect;
    MatrixBlender blender;

    private bool orthoOn;
    [SerializeField] private float changeSpeed = 0.5f;

    private void Start()
    {
        // Aspect is read once here and reused by MoveToOrtho; at 1920×1080 it is about 1.78, so an
        // ortho size of 5 spans about ±8.9 horizontally.
        aspect = (float)Screen.width / Screen.height;
        ortho = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, near, far);
        perspective = Matrix4x4.Perspective(fov, aspect, near, far);

        GetComponent<Camera>().projectionMatrix = perspective;

        blender = GetComponent<MatrixBlender>();
    }
    public void MoveToOrtho(float orthoSize, float speed = 0f)
    {
        ortho = Matrix4x4.Ortho(-orthoSize * aspect, orthoSize * aspect, -orthoSize, orthoSize, near, far);

        // A speed of 0 means the serialized changeSpeed is used instead.
        if (speed == 0f)
        {
            blender.BlendToMatrix(ortho, changeSpeed);
        }
        else
        {
            blender.BlendToMatrix(ortho, speed);
        }
    }
    public void SwapToOrthographic()
    {
        blender.BlendToMatrix(ortho, changeSpeed);
    }

    public void SwapToPerspective(bool immediate = false)
    {
        if (!immediate)
        {
            blender.BlendToMatrix(perspective, changeSpeed);
        }
        else
        {
            // A rate of 50 times deltaTime moves about 0.8 of the gap per frame at 60 fps, so the
            // blend ends within a few frames.
            blender.BlendToMatrix(perspective, 50f);
        }
    }
}
