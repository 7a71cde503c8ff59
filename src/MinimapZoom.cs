/*
 * Keeps a camera over a group of targets. Each LateUpdate it eases toward the centre of their
 * bounding box plus offset, then sets the field of view from the box's larger side. Every helper
 * seeds the bounds with targets[0], so the list needs at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class MinimapZoom : MonoBehaviour
{
    public float smoothTime = 0.5f;
    public float minZoom = 40;
    /// <summary>
    /// Smaller than minZoom because it is the field of view used when the targets are close
    /// together.
    /// </summary>
    public float maxZoom = 10;
    public float zoomLimiter = 50;

    public List<Transform> targets;
    public Vector3 offset;
    private Vector3 velocity;
    private Camera cam;

    private void Start()
    {
        cam = GetComponent<Camera>();
    }

    private void LateUpdate()
    {
        Move();
        Zoom();
    }

    private void Move()
    {
        Vector3 centerPoint = GetCenterPoint() + offset;
        transform.position = Vector3.SmoothDamp(transform.position, centerPoint, ref velocity, smoothTime);
    }

    private void Zoom()
    {
        if(GetGreatestDistanceX() > GetGreatestDistanceY())
        {
            // Example with the defaults: a 25-unit spread gives Lerp(10, 40, 0.5) = 25, and
            // spreads of 50 or more are clamped at 40.
            float newZoom = Mathf.Lerp(maxZoom, minZoom, GetGreatestDistanceX() / zoomLimiter);
            cam.fieldOfView = newZoom;
        }
        else
        {
            float newZoom = Mathf.Lerp(maxZoom, minZoom, GetGreatestDistanceY() / zoomLimiter);
            cam.fieldOfView = newZoom;
        }
    }

    float GetGreatestDistanceX()
    {
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }

        return bounds.size.x;
    }

    float GetGreatestDistanceY()
    {
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }

        return bounds.size.y;
    }

    Vector3 GetCenterPoint()
    {
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }

        return bounds.center;
    }
}
