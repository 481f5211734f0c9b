/*
 * On Awake, stops the rigidbody from detecting collisions and puts it to sleep.
 */
using UnityEngine;

public class TestPhysics : MonoBehaviour
{
	private void Awake()
	{
		base.rigidbody.detectCollisions = false;
		base.rigidbody.Sleep();
	}
}
