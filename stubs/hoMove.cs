// Stand-in for the hoMove path mover (not hoMove): moves its object along its waypoints, in a loop, at its speed while started.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public Vector3[] waypoints = new Vector3[0];
	public float speed = 5f;
	private bool moving;
	private int next;

	public void StartMove() {
		moving = true;
	}

	public void Stop() {
		moving = false;
	}

	void Update() {
		if (!moving || waypoints.Length == 0) {
			return;
		}
		Vector3 way = waypoints[next] - transform.position;
		float step = speed * Time.deltaTime;
		if (way.magnitude <= step) {
			transform.position = waypoints[next];
			next = (next + 1) % waypoints.Length;
		}
		else {
			transform.position += way / way.magnitude * step;
		}
	}
}
