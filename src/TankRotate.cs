/*
 * Spins the object around its Y axis at 10 degrees per second.
 */
using UnityEngine;

public class TankRotate : MonoBehaviour 
{
	void Start()
	{
	
	}

	void Update()
	{
		transform.Rotate(new Vector3(0,10*Time.deltaTime,0));
	}
}
