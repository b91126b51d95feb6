/*
 * Moves the object back and forth along x around its starting x, turning back once it passes
 * length on either side.
 */
using UnityEngine;

[System.Serializable]
public class pingPong : MonoBehaviour {
	public float speed = 0.05f;
	public float length = 5.0f;
	
	private int dx = 1;
	private float startXPos;
	
	public virtual void Start () {	
		startXPos = transform.position.x;

	}
	
	public virtual void Update () {
		Vector3 position = transform.position;
		// Speed is added once per frame, not scaled by deltaTime, so travel speed follows the
		// frame rate.
		position.x = transform.position.x + dx * speed;
		transform.position = position;
		
		// Example: start 0 and length 5 turn it back after x goes above 5, and forward again below
		// -5.
		if(startXPos < transform.position.x - length)
			dx = -1;
				
		if(startXPos > transform.position.x + length)
			dx = 1;
	}
    public virtual void Main() {}
}
