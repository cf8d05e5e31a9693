/*
 * Blends the attached camera's projection matrix toward a target over a set time by interpolating
 * each of its sixteen elements every frame in a coroutine. BlendToMatrix stops any running blend
 * and starts from whatever matrix is current, and the last step sets the target exactly.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class CameraMatrixBlender : MonoBehaviour
{
    public CameraMatrixBlender() {}

    public static Matrix4x4 MatrixLerp(Matrix4x4 from, Matrix4x4 to, float time)
    {
        Matrix4x4 ret = new Matrix4x4();
        for (int i = 0; i < 16; i++)
            ret[i] = Mathf.Lerp(from[i], to[i], time);
        return ret;
    }

    IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration)
    {
        float startTime = Time.time;
        // A duration of zero or less skips the loop and assigns dest at once.
        while (Time.time - startTime < duration)
        {
            camera.projectionMatrix = MatrixLerp(src, dest, (Time.time-startTime) / duration );
            yield return 1;
        }
        camera.projectionMatrix = dest;
    }

    public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration)
    {
        StopAllCoroutines();
        return StartCoroutine(LerpFromTo(camera.projectionMatrix, targetMatrix, duration));
    }
}
