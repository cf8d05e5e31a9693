using System;
using UnityEngine;

/// <summary>
/// Vector Math Extensions
/// </summary>
public static class Vector3Extensions
{
   
  /// <summary>
  /// Returns 1 when targetDir lies on one side of fwd about the up axis, -1 on the other side, and
  /// 0 when they are parallel.
  /// </summary>
  public static int AngleDir(this Vector3 fwd, Vector3 targetDir, Vector3 up) {
         Vector3 perp = Vector3.Cross(fwd, targetDir);
         var dir = Vector3.Dot(perp, up);                // up indicates the panel normal.
         if (dir > 0f) {
             return 1;
         }
         else if (dir < 0f) {
             return -1;
         }
         return 0;
     }
}
