// Stand-in for the racing asset: the player's run figures (HR_PlayerHandler) and the car
// controller's settings (RCC_Settings). No car drives here; the host sets the figures.
using UnityEngine;

public class HR_PlayerHandler : MonoBehaviour
{
	public float distance;
	public int nearMisses;
	public float highSpeedTotal;
}

public class RCC_Settings : Object
{
	public enum ControllerType
	{
		Mobile
	}

	public static RCC_Settings instance;

	public ControllerType controllerType;

	public static RCC_Settings Instance {
		get {
			if (instance == null) {
				instance = new RCC_Settings ();
			}
			return instance;
		}
	}
}
