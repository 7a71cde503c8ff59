/*
 * Eases the camera toward the target's x and y at z -10, covering the smoothing fraction of the
 * gap each physics step: with 0.5, a 4-unit gap becomes 2, then 1.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float smoothing = 0.5f;
    public Transform target;

    // Start is called before the first frame update
    private void Start()
    {

    }

    private void FixedUpdate()
    {
        if(transform.position != target.transform.position)
        {
            Vector3 targetPosition = new Vector3(target.position.x, target.position.y, -10f);
            transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
        }
    }
}
