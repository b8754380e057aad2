/*
 * Subscribes to "mes_respaunCar" while enabled and unsubscribes when disabled.
 */
using UnityEngine;

public class RespaunCar : MonoBehaviour 
{

	void OnEnable()
	{
		Messenger.AddListener("mes_respaunCar", Respaun);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("mes_respaunCar", Respaun);
	}
	
	private void Respaun()
	{
	}
}
