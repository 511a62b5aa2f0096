/*
 * Any collider entering this trigger messages the Base Scripts object to run PauseTimer.
 */
using UnityEngine;

public class PauseTimer : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		GameObject.Find("Base Scripts").SendMessage("PauseTimer");
	}
}
