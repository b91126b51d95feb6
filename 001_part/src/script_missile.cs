/*
 * Turns the projectile to 180 degrees about y, moves it along its local x at a random 7–9 units
 * per second, and destroys it six seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class Script_missile : MonoBehaviour {
	public float timeKill;
	private float randomSpeed;
	
	public virtual void Start () {
		transform.eulerAngles = new Vector3(0, 180, 0);
		timeKill = Time.time;
		randomSpeed = Random.Range(7.0f, 9.0f);
	}
	
	
	
	public virtual void Update () {
		transform.Translate(Time.deltaTime * randomSpeed, 0, 0);
		if(Time.time > timeKill+6)
			Destroy(gameObject);
	}
    public virtual void Main() {}
}
