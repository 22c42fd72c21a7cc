using UnityEngine;


public class VehicleSelection : MonoBehaviour
{
	public void SelectVehicle(int a)
	{
		// GamePlay counts the vehicle from 1, UIScript counts the truck from 0.
		PlayerPrefs.SetInt("Vehicle", a);
		PlayerPrefs.SetInt("SelectedTruck", a - 1);
		Application.LoadLevel(3);
	}
}
