/*
 * Eases toward the target each physics step, keeping its own z.
 */
using UnityEngine;

public class TargetFollow : MonoBehaviour
{
    [SerializeField] private GameObject target;
    private Vector3 wantedPosition;
    private Vector3 draggedPosition;
    [SerializeField] private float dragSpeed;

    private void FixedUpdate()
    {
        wantedPosition = target.transform.position;
        // dragSpeed 5 with a 0.02 fixed step closes 10% of the gap each step.
        draggedPosition = Vector3.Lerp(transform.position, wantedPosition, dragSpeed * Time.deltaTime );
        transform.position = new Vector3(draggedPosition.x, draggedPosition.y, transform.position.z);
    }
}
