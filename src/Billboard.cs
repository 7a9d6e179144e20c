/*
 * Each late update, turns the object toward the main camera and rescales it by its depth in front
 * of that camera, so it keeps a steady on-screen size scaled by size.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    private Camera cam;

    public float size = 1;

    void Start()
    {
        cam = Camera.main;
    }

    void LateUpdate()
    {
        // Camera.main is looked up again while it is null, for example when no main camera existed
        // at Start.
        if (cam == null)
            cam = Camera.main;

        transform.LookAt(cam.transform, cam.transform.up);
        transform.localScale = Vector3.one * CalculateGizmoScale(transform.position) * size;
        Vector3 angles = transform.localRotation.eulerAngles;
        transform.localRotation = Quaternion.Euler(angles);
    }

    private float CalculateGizmoScale(Vector3 pos)
    {
        // Depth along the camera's forward axis, not straight-line distance, so objects off to the
        // side are not scaled up.
        float dist = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
        float pixelWidth = cam.pixelWidth;
        float pixelHeight = cam.pixelHeight;
        float height = Mathf.Sqrt(pixelWidth * pixelWidth + pixelHeight * pixelHeight) * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad);
        // Objects behind the camera give a negative depth, which this clamps to a tiny positive
        // scale.
        return Mathf.Max(0.0001f, dist / height * 100.0f);
    }
}
