/*
 * Power-up component whose only action logs a fixed message.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	void Start () {
	
	}

	public void UsePowerUp() {
		print("Has usado un power up");
	}
}
