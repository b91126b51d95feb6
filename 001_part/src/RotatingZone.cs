/*
 * Spins the object about the world up axis at rotationSpeed degrees per second, whatever the frame
 * rate.
 */
using UnityEngine;

[System.Serializable]
public class RotatingZone : MonoBehaviour {
	public float rotationSpeed = 1;
	
	public virtual void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed, Space.World);
	}
    public virtual void Main() {}
}
