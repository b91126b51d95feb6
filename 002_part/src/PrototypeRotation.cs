/*
 * Spins body about z by vertical drag: the angle is the z angle at press plus (press y minus
 * current y) times rotationSpeed, with x and y reset to 0. Example: dragging down 100 pixels at
 * 0.1 adds 10 degrees.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PrototypeRotation : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public Transform body;
    public float rotationSpeed = 0.1f;

    private Vector2 pointerDownPosition;
    private float rotationZ;

    public void OnPointerDown(PointerEventData data)
    {
        pointerDownPosition = data.position;
        rotationZ = body.rotation.eulerAngles.z;
    }

    public void OnDrag(PointerEventData data)
    {
        float newRotationZ = pointerDownPosition.y - data.position.y;
        newRotationZ *= rotationSpeed;
        body.eulerAngles = new Vector3(0, 0, newRotationZ + rotationZ);
    }
}
