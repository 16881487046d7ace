/*
 * Any trigger entry on this collider starts the linked cart.
 */
using UnityEngine;

public class MineCarActivator : MonoBehaviour 
{
	public MineCar mineCar;

	void OnTriggerEnter()
	{
		mineCar.Active();
	}
}
