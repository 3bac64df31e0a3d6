/*
 * Holds the player's data in public fields: name, bank balance, secrets, and the purchase, lock,
 * colour, speed, pickup and rim state of four cars numbered 0 to 3, plus quality and music
 * preferences. Main finds the StatusManager in the scene and stores it in the static instance,
 * which other code reads, and logs when none is found.
 */
using UnityEngine;

public class StatusManager : MonoBehaviour
{
	
	public static StatusManager instance;
	
	//*********
	//UserData
	//*********

	public string pName = string.Empty;
	
	public int pBank = 0;
	public int pSecrets = 0;
	/// <summary>
	/// Twenty secret slots, fixed in size when the object is created.
	/// </summary>
	public int[] secrets = new int[20];
	
	//*********
	//CarData
	//*********
	
	//Character1
	public int cPurchased0 = 1;
	public int cLocked0 = 0;
	public int cColor0 = 0;
	public int cSpeed0 = 0;
	public int cPickup0 = 0;
	
	//Rims
	public int cRimsA0 = 0;
	public int cRimsB0 = 0;
	public int cRimsC0 = 0;
	public int cRimsD0 = 0;
	public int cRimsE0 = 0;
	public int cRimsF0 = 0;
	public int cCurrentRim0 = 0;
	
	//Character2
	public int cPurchased1 = 0;
	public int cLocked1 = 0;
	public int cColor1 = 0;
	public int cSpeed1 = 0;
	public int cPickup1 = 0;
	
	//Rims
	public int cRimsA1 = 0;
	public int cRimsB1 = 0;
	public int cRimsC1 = 0;
	public int cRimsD1 = 0;
	public int cRimsE1 = 0;
	public int cRimsF1 = 0;
	public int cCurrentRim1 = 0;
	
	//Character3
	public int cPurchased2 = 0;
	public int cLocked2 = 0;
	public int cColor2 = 0;
	public int cSpeed2 = 0;
	public int cPickup2 = 0;

	//Rims
	public int cRimsA2 = 0;
	public int cRimsB2 = 0;
	public int cRimsC2 = 0;
	public int cRimsD2 = 0;
	public int cRimsE2 = 0;
	public int cRimsF2 = 0;
	public int cCurrentRim2 = 0;
	
	//Character4
	public int cPurchased3 = 0;
	/// <summary>
	/// Car 3 is the only car that starts locked, and car 0 the only one that starts purchased.
	/// </summary>
	public int cLocked3 = 1;
	public int cColor3 = 0;
	public int cSpeed3 = 0;
	public int cPickup3 = 0;
	
	//Rims
	public int cRimsA3 = 0;
	public int cRimsB3 = 0;
	public int cRimsC3 = 0;
	public int cRimsD3 = 0;
	public int cRimsE3 = 0;
	public int cRimsF3 = 0;	
	public int cCurrentRim3 = 0;
	
	
	//*********
	//PrefData
	//*********
	
	public int pShadowQ = 1;
	public int pAaQ = 0;
	public int pCarFXQ = 1;
	public int pCameraFXQ = 2;
	public int pTerrainQ = 1;
	public int pMusicV = 0;
	public int pViewQ = 0;
	public int pLowQ = 0;
	
	public void Main() {
	instance = (StatusManager)FindObjectOfType(typeof(StatusManager));
	// Only the case where none is found gets logged; with several, FindObjectOfType returns one
	// without warning.
	if (instance == null) Debug.Log("Could not locate a StatusManager object. You have to have exactly one StatusManager in the scene.");
	}
}
