// Stand-in for Unity Standard Assets' ThirdPersonController (the package isn't available here):
// while enabled it moves its object over the ground (x/z) with the Horizontal and Vertical axes.
using UnityEngine;

public class ThirdPersonController : MonoBehaviour
{
	public float speed = 4;

	void Update()
	{
		Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		transform.position += move * speed * Time.deltaTime;
	}
}
