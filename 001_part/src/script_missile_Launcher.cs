/*
 * Spawns a copy of projectile at this object's position and rotation every fireRate seconds.
 */
using UnityEngine;

[System.Serializable]
public class script_missile_Launcher : MonoBehaviour {
	public GameObject projectile;
	public int fireRate = 2;
	
	private float nextFire;
	
	public virtual void Update () {
		if(Time.time > nextFire)
		{
			// nextFire starts at zero, so the first shot comes as soon as Time.time passes zero.
			nextFire = Time.time + fireRate;
			Instantiate(projectile, transform.position, transform.rotation);
		}
	}
    public virtual void Main() {}
}
