using UnityEngine;

public class T_AddMoney : MonoBehaviour {
public void Update () {
	// Each press of "i" adds 300000 to the bank and refreshes the player data.
	if (Input.GetKeyDown("i")) {
	StatusManager.instance.pBank += 300000;
	GameManager.instance.UpdatePlayerData(true, 0);
}
}
}
