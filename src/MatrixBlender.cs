using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MatrixBlender : MonoBehaviour
{
    /// <summary>
    /// Each MatrixBlender has its own completion flag, so one camera's blend cannot end or extend
    /// another's.
    /// </summary>
    bool complete = false;

    /// <summary>
    /// Eases each element toward its target by time * deltaTime per frame, so it slows as it gets
    /// closer; duration acts as a rate, not a length in seconds.
    /// </summary>
    public Matrix4x4 MatrixLerp(ref Matrix4x4 ret, Matrix4x4 to, float time)
    {
        complete = true;
        for (int i = 0; i < 16; i++)
        {
            if(Mathf.Abs(ret[i] - to[i]) > 0.0001f)
            {
                // Complete becomes true on a frame that starts with every element within 0.0001 of
                // its target, since the lerp can stall a few float steps short of exact equality.
                complete = false;
            }
            ret[i] = Mathf.Lerp(ret[i], to[i], time * Time.deltaTime);
        }
        return ret;
    }

    IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration)
    {
        Matrix4x4 resMat = new Matrix4x4();
        for (int i = 0; i < 16; i++)
        {
            resMat[i] = src[i];
        }

        while (!complete)
        {
            GetComponent<Camera>().projectionMatrix = MatrixLerp(ref resMat, dest, duration);
            yield return 1;
        }
        // Snaps to the exact target once the blend has ended.
        GetComponent<Camera>().projectionMatrix = dest;
    }

    public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration)
    {
        // Stops any blend still running so two coroutines never write the projection matrix at
        // once.
        StopAllCoroutines();
        complete = false;
        return StartCoroutine(LerpFromTo(GetComponent<Camera>().projectionMatrix, targetMatrix, duration));
    }
}
