// Stand-in for the standard-assets camera script SmoothFollow: in LateUpdate the camera eases to
// `distance` behind and `height` above its target and looks at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void LateUpdate()
	{
		if (!target) return;
		float wantedAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float angle = Mathf.LerpAngle(transform.eulerAngles.y, wantedAngle, rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);
		Vector3 position = target.position - Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
		transform.position = new Vector3(position.x, y, position.z);
		transform.LookAt(target);
	}
}
