/*
 * Moves and turns this object after a target with damping, keeping the position and rotation
 * relative to the target that it had at Start. The target must be assigned before Start, because
 * both offsets are computed there.
 */
using UnityEngine;
 
public class SmoothFollow : MonoBehaviour
{
    public LayerMask wallClipMask;
    // The target we are following
    [SerializeField]
    public Transform target;
    [SerializeField]
    private float positionDamping;
    [SerializeField]
    private float rotationDamping;
    [SerializeField]
    private float xRotationDamping;
    private Vector3 offset;
    private Vector3 rotationOffset;

    void Start() {
        // The offset is stored in the target's local space, so the follow point turns with the
        // target.
        offset = target.InverseTransformPoint(transform.position);
        rotationOffset = target.eulerAngles - transform.eulerAngles;
    }
 
    void LateUpdate ()
    {
        // Early out if we don't have a target
        if (!target)
        {
            Debug.LogError("There is no target!");
            return;
        }
        
        Vector3 newPos = Vector3.Lerp(transform.position, target.TransformPoint(offset), Time.deltaTime * positionDamping);
        // Height follows at 0.3 of the horizontal rate: with positionDamping 5 and a frame of 0.02
        // s, the horizontal factor is 0.1 and the vertical one 0.03.
        newPos.y = Mathf.Lerp(transform.position.y, target.TransformPoint(offset).y, Time.deltaTime * positionDamping * 0.3f);

        transform.position = newPos;
        // The rotation offset is a plain difference of Euler angles, subtracted from the target's
        // angles each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target.eulerAngles - rotationOffset), Time.deltaTime * rotationDamping);
        
    }
}
