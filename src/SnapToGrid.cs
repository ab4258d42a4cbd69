/*
 * Grid-snapping settings kept in the editor and at run time; the static snap flag is shared by
 * every instance.
 */
using UnityEngine;
using Vexe.Runtime.Types;

[ExecuteInEditMode]
public class SnapToGrid : BetterBehaviour
{
    public static bool snap;
    
    public float snapSize = 0.4f;
    public bool snapHeight = true;
    public bool lockHeight;
    public float height;
    public float snapY = 0.1f;
}
