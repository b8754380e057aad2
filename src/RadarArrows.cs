using UnityEngine;

/// <summary>
/// HUD arrow on the camera. It points at the target of the last "arrow" message while that is on,
/// otherwise at the nearest active object tagged tagToFind, and is drawn at the top of the screen.
/// </summary>
public class RadarArrows : MonoBehaviour 
{
	public string tagToFind = "kur";
	public Texture arrow;
	GameObject messageTarget;
	
	void OnEnable()
	{
		Messenger<GameObject,bool>.AddListener("arrow", Arrow);
	}
	
	void OnDisable()
	{
		Messenger<GameObject,bool>.RemoveListener("arrow", Arrow);
	}
	
	private void Arrow(GameObject target, bool on)
	{
		messageTarget = on ? target : null;
	}
	
	void OnGUI()
	{
		GameObject target = messageTarget;
		float dist = float.MaxValue;
		if(target == null)
		{
			foreach(GameObject go in GameObject.FindGameObjectsWithTag(tagToFind))
			{
				float d = Vector3.Distance(go.transform.position, transform.position);
				if(d < dist)
				{
					dist = d;
					target = go;
				}
			}
		}
		if(target == null)
			return;
		
		// The heading on the ground against the camera's yaw, so 0 is straight ahead and 90 is to
		// the right, whatever the camera's pitch.
		Vector3 dir = target.transform.position - transform.position;
		float angle = Mathf.DeltaAngle(transform.eulerAngles.y, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
		
		Rect rect = new Rect(Screen.width*0.5f - Screen.height*0.075f, Screen.height*0.12f, Screen.height*0.15f, Screen.height*0.15f);
		Matrix4x4 m = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, rect.center);
		GUI.DrawTexture(rect, arrow);
		GUI.matrix = m;
	}
}
