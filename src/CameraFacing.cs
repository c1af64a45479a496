/*
 * Keeps an object turned to face the main camera every frame, in edit mode as well, like a
 * billboard. Awake caches Camera.main once. Update then aims the object along the camera's back
 * direction, or forward when reverseFace is set. It uses the chosen Axis, rotated by the camera,
 * as the up vector.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CameraFacing : MonoBehaviour
{
    public bool reverseFace;
    public Axis axis = Axis.up;

    /// <summary>
    /// Maps an Axis to its unit vector; up, and any unmatched value, fall through to Vector3.up.
    /// </summary>
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
        }
        return Vector3.up;
    }

    private Camera referenceCamera;

    private void Awake()
    {
        if (!referenceCamera) { referenceCamera = Camera.main; }
    }

    void Update()
    {
        var targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
        var targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
        transform.LookAt(targetPos, targetOrientation);
    }

    public enum Axis
    {
        up,
        down,
        left,
        right,
        forward,
        back
    };
}
