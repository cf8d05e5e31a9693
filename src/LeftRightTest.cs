/*
 * Each frame, stores in dirNum which side of this object's forward direction the target lies on,
 * judged around its up axis.
 */
using UnityEngine;

public class LeftRightTest : MonoBehaviour {

	public Transform target;
	public float dirNum;
    void Update()
    {
        Vector3 targetDir = target.position - transform.position;
        dirNum = AngleDir(transform.forward, targetDir, transform.up);
    }

    float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        // A target to the right gives 1 and one to the left −1. Straight ahead or behind (zero)
        // also gives 1.
        float dir = Vector3.Dot(perp, up);                // up indicates the panel normal.
        if (dir > 0.0f)
        {
            return 1.0f;
        }
        else if (dir < 0.0f)
        {
            return -1.0f;
        }
        else
        {
            return 1.0f;
        }
    }
}
