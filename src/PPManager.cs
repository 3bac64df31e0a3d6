/*
 * Saves and restores per-profile game state in PlayerPrefs as tab-separated strings, passed
 * through PPL.DoString on write and PPL.UndoString on read. Each record lives under a key built
 * from a kind and a profile number: "Player", "Secrets" or "Options" plus the number, or "Car"
 * plus a car index, "p" and the number. Init writes default records for profiles 1 to 3 once. The
 * ...ToGame methods split a record and parse its fields into StatusManager.instance, and the
 * GameTo... methods join those fields back in the same order. The save methods use profileNumber,
 * which PlayerDataToGame sets, so a profile should be loaded before it is saved.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

///////////////////////////////////////////////////////////////
//PERSISTENT PLAYER PREFERENCES
//09-28-13
///////////////////////////////////////////////////////////////
[Serializable]
public class PPManager : MonoBehaviour
{
	/// <summary>
	/// Filled by Main from the scene; it stays null until Main runs, or if the scene holds no
	/// PPManager.
	/// </summary>
	public static PPManager instance;
	
	/// <summary>
	/// Profile that the GameTo... methods save under. PlayerDataToGame sets it, and until then it
	/// is 0, so an earlier save writes keys such as "Player0".
	/// </summary>
	public int profileNumber = 0; //Could become an array for local multiple profiles
	
	/// <summary>
	/// Holds the last loaded player record with its fields in the order name, bank, secrets;
	/// PlayerDataToGame replaces it and copies the fields into StatusManager.
	/// </summary>
	public UnityScript.Lang.Array profileStats = new UnityScript.Lang.Array(new string[] { "Name", "0", "0" }); //Name, Bank, Secrets

	//OTHER STUFF
	public virtual void Main()
	{
		// If the scene holds several PPManagers, FindObjectOfType returns just one of them; only
		// the case of none is reported.
		instance = (GameObject.FindObjectOfType(typeof(PPManager)) as PPManager);
		if (instance == null)
			Debug.Log("Could not locate a PPManager object. You have to have exactly one PPManager in the scene.");
	}
	
	public virtual void Init()
	{
		// GetInt returns the -1 default only while "FirstPlay" has never been written, so the
		// defaults below are written once per device and later calls leave saved profiles
		// untouched.
		if (PlayerPrefs.GetInt("FirstPlay", -1) == -1)
		{
			PlayerPrefs.SetInt("FirstPlay", 1);
			// Defaults go to profiles 1, 2 and 3; no profile 0 record is written here.
			InitPrefs(1);
			InitPrefs(2);
			InitPrefs(3);
			MonoBehaviour.print("first play");
		}
	}
	
	public virtual void PlayerDataToGame(int pNumber, string pName)
	{
		// Recorded first so that later GameTo... calls save back to this same profile.
		profileNumber = pNumber;
		string playerDataS = PlayerPrefs.GetString("Player" + profileNumber);
		// The stored text is passed through PPL.UndoString before it is split, the reverse of the
		// PPL.DoString call that InitPrefs and GameToPlayerData make on write.
		string undoPlayerDataS = PPL.UndoString(playerDataS);
		profileStats = new UnityScript.Lang.Array(undoPlayerDataS.Split('\t'));
		// The pName argument replaces the stored name, so the name kept in the record never
		// reaches StatusManager; the bank and secrets fields still come from storage.
		profileStats[0] = pName;
		StatusManager.instance.pName = (string)profileStats[0];
		// With the default record "Name\t10000\t0" this sets pBank to 10000 and pSecrets to 0. A
		// record with fewer than three fields or a non-numeric field makes this throw before
		// DisplayPrefs runs.
		StatusManager.instance.pBank = int.Parse((string)profileStats[1]);
		StatusManager.instance.pSecrets = int.Parse((string)profileStats[2]);
		GameManager.instance.DisplayPrefs(true);
	}
	
	public virtual void GameToPlayerData()
	{
		// Same field order that PlayerDataToGame reads back; the int fields become decimal text
		// through string concatenation.
		string gPlayerDataS = StatusManager.instance.pName + "\t" + StatusManager.instance.pBank + "\t" + StatusManager.instance.pSecrets;
		string doPlayerDataS = PPL.DoString(gPlayerDataS);
		// Saved under profileNumber, not under a parameter, so this overwrites whichever profile
		// was last loaded.
		PlayerPrefs.SetString("Player" + profileNumber, doPlayerDataS);
	}
	
	/// <summary>
	/// Writes the default player, secrets, options and car records for the given profile,
	/// independent of profileNumber.
	/// </summary>
	public virtual void InitPrefs(int pNumber)
	{
		//PLAYER DATA
		string playerData = "Name\t10000\t0";
		// Loads back as name "Name", bank 10000 and secrets 0.
		string playerDataS = PPL.DoString(playerData);
		PlayerPrefs.SetString("Player"+pNumber, playerDataS);

		//SECRETS DATA
		string secretsPrefs = "0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0";
		// Twenty zero fields, one for each entry SecretsToGame parses into
		// StatusManager.instance.secrets[0] to [19].
		string secretsPrefsS = PPL.DoString(secretsPrefs);
		PlayerPrefs.SetString("Secrets"+pNumber, secretsPrefsS);
		
		//OPTIONS PREFS
		string prefs = "1\t0\t1\t2\t1\t0\t0\t0";
		// Eight fields that OptionsToGame reads in order into pShadowQ, pAaQ, pCarFXQ, pCameraFXQ,
		// pTerrainQ, pMusicV, pViewQ and pLowQ. Here the fifth value, 1, gives pTerrainQ = 1.
		string prefsS = PPL.DoString(prefs);
		PlayerPrefs.SetString("Options"+pNumber, prefsS);
		
		//INIT CAR PREFS -- STATES = PURCHASED, LOCK, COLOR, UPGRADES'REST
		InitCarData(pNumber);

	}
	
	/// <summary>
	/// Writes four cars, indices 0 to 3, each as twelve fields in the order CarPrefsToGame reads
	/// them: purchased, locked, color, speed, pickup, rims A to F, current rim.
	/// </summary>
	public virtual void InitCarData(int pNumber)
	{
		//BMW
		string bmwS = "1\t0\t3\t0\t0\t1\t0\t0\t0\t0\t0\t0";
		// Its first field is 1, so cPurchased0 loads as 1; the other cars start with 0 there.
		string bmwPrefs = PPL.DoString(bmwS);
		// For profile 2 the key is "Car0p2".
		PlayerPrefs.SetString("Car0" +"p"+pNumber, bmwPrefs);
		
		//AUDI
		string audiS = "0\t0\t2\t0\t0\t1\t0\t0\t0\t0\t0\t0";
		string audiPrefs = PPL.DoString(audiS);
		PlayerPrefs.SetString("Car1" +"p"+pNumber, audiPrefs);
		
		//CALI
		string caliS = "0\t0\t0\t0\t0\t1\t0\t0\t0\t0\t0\t0";
		string caliPrefs = PPL.DoString(caliS);
		PlayerPrefs.SetString("Car2" +"p"+pNumber, caliPrefs);
		
		//TRUCK
		string truckS = "0\t1\t7\t0\t0\t1\t0\t0\t0\t0\t0\t0";
		// Only this record has 1 in the second field, which loads into cLocked3.
		string truckPrefs = PPL.DoString(truckS);
		PlayerPrefs.SetString("Car3" +"p"+pNumber, truckPrefs);
	}
	
	/// <summary>
	/// Reads from the pNumber argument, while GameToOptions writes to profileNumber, so both must
	/// name the same profile for a round trip.
	/// </summary>
	public virtual void OptionsToGame(int pNumber)
	{
		string inputS = PlayerPrefs.GetString("Options" + pNumber);
		string undoS = PPL.UndoString(inputS);
		// Needs at least eight fields; fewer fields or a non-numeric one makes the parsing below
		// throw partway through, leaving the earlier fields already set.
		string[] outputOptions = undoS.Split('\t');
		StatusManager.instance.pShadowQ = int.Parse(outputOptions[0]);
		StatusManager.instance.pAaQ = int.Parse(outputOptions[1]);
		StatusManager.instance.pCarFXQ = int.Parse(outputOptions[2]);
		StatusManager.instance.pCameraFXQ = int.Parse(outputOptions[3]);
		StatusManager.instance.pTerrainQ = int.Parse(outputOptions[4]);
		StatusManager.instance.pMusicV = int.Parse(outputOptions[5]);
		StatusManager.instance.pViewQ = int.Parse(outputOptions[6]);
		StatusManager.instance.pLowQ = int.Parse(outputOptions[7]);
	}
	
	public virtual void SecretsToGame(int pNumber)
	{
		string inputS = PlayerPrefs.GetString("Secrets" + pNumber);
		string undoS = PPL.UndoString(inputS);
		// Needs twenty fields, and StatusManager.instance.secrets must hold at least twenty
		// entries.
		string[] outputSecrets = undoS.Split('\t');
		StatusManager.instance.secrets[0] = int.Parse(outputSecrets[0]);
		StatusManager.instance.secrets[1] = int.Parse(outputSecrets[1]);
		StatusManager.instance.secrets[2] = int.Parse(outputSecrets[2]);
		StatusManager.instance.secrets[3] = int.Parse(outputSecrets[3]);
		StatusManager.instance.secrets[4] = int.Parse(outputSecrets[4]);
		StatusManager.instance.secrets[5] = int.Parse(outputSecrets[5]);
		StatusManager.instance.secrets[6] = int.Parse(outputSecrets[6]);
		StatusManager.instance.secrets[7] = int.Parse(outputSecrets[7]);
		StatusManager.instance.secrets[8] = int.Parse(outputSecrets[8]);
		StatusManager.instance.secrets[9] = int.Parse(outputSecrets[9]);
		StatusManager.instance.secrets[10] = int.Parse(outputSecrets[10]);
		StatusManager.instance.secrets[11] = int.Parse(outputSecrets[11]);
		StatusManager.instance.secrets[12] = int.Parse(outputSecrets[12]);
		StatusManager.instance.secrets[13] = int.Parse(outputSecrets[13]);
		StatusManager.instance.secrets[14] = int.Parse(outputSecrets[14]);
		StatusManager.instance.secrets[15] = int.Parse(outputSecrets[15]);
		StatusManager.instance.secrets[16] = int.Parse(outputSecrets[16]);
		StatusManager.instance.secrets[17] = int.Parse(outputSecrets[17]);
		StatusManager.instance.secrets[18] = int.Parse(outputSecrets[18]);
		StatusManager.instance.secrets[19] = int.Parse(outputSecrets[19]);
	}
	
	/// <summary>
	/// Loads one car's twelve fields into the StatusManager fields that carry that car's index. For
	/// example, cNumber 2 with pNumber 3 reads key "Car2p3". Any cNumber outside 0 to 3 matches no
	/// branch and changes nothing.
	/// </summary>
	public virtual void CarPrefsToGame(int cNumber, int pNumber)
	{
		if (cNumber == 0)
		{
			string dataS = PlayerPrefs.GetString("Car0"+"p"+pNumber);
			string undoS = PPL.UndoString(dataS);
			// Each branch needs all twelve fields; a shorter or non-numeric record throws partway
			// through the assignments.
			string[] outputData = undoS.Split('\t');
			StatusManager.instance.cPurchased0 = int.Parse(outputData[0]);
			StatusManager.instance.cLocked0 = int.Parse(outputData[1]);
			StatusManager.instance.cColor0 = int.Parse(outputData[2]);
			StatusManager.instance.cSpeed0 = int.Parse(outputData[3]);
			StatusManager.instance.cPickup0 = int.Parse(outputData[4]);
			StatusManager.instance.cRimsA0 = int.Parse(outputData[5]);
			StatusManager.instance.cRimsB0 = int.Parse(outputData[6]);
			StatusManager.instance.cRimsC0 = int.Parse(outputData[7]);
			StatusManager.instance.cRimsD0 = int.Parse(outputData[8]);
			StatusManager.instance.cRimsE0 = int.Parse(outputData[9]);
			StatusManager.instance.cRimsF0 = int.Parse(outputData[10]);
			StatusManager.instance.cCurrentRim0 = int.Parse(outputData[11]);
		}
		if (cNumber == 1)
		{
			string dataS = PlayerPrefs.GetString("Car1"+"p"+pNumber);
			string undoS = PPL.UndoString(dataS);
			string[] outputData = undoS.Split('\t');
			StatusManager.instance.cPurchased1 = int.Parse(outputData[0]);
			StatusManager.instance.cLocked1 = int.Parse(outputData[1]);
			StatusManager.instance.cColor1 = int.Parse(outputData[2]);
			StatusManager.instance.cSpeed1 = int.Parse(outputData[3]);
			StatusManager.instance.cPickup1 = int.Parse(outputData[4]);
			StatusManager.instance.cRimsA1 = int.Parse(outputData[5]);
			StatusManager.instance.cRimsB1 = int.Parse(outputData[6]);
			StatusManager.instance.cRimsC1 = int.Parse(outputData[7]);
			StatusManager.instance.cRimsD1 = int.Parse(outputData[8]);
			StatusManager.instance.cRimsE1 = int.Parse(outputData[9]);
			StatusManager.instance.cRimsF1 = int.Parse(outputData[10]);
			StatusManager.instance.cCurrentRim1 = int.Parse(outputData[11]);
		}
		if (cNumber == 2)
		{
			string dataS = PlayerPrefs.GetString("Car2"+"p"+pNumber);
			string undoS = PPL.UndoString(dataS);
			string[] outputData = undoS.Split('\t');
			StatusManager.instance.cPurchased2 = int.Parse(outputData[0]);
			StatusManager.instance.cLocked2 = int.Parse(outputData[1]);
			StatusManager.instance.cColor2 = int.Parse(outputData[2]);
			StatusManager.instance.cSpeed2 = int.Parse(outputData[3]);
			StatusManager.instance.cPickup2 = int.Parse(outputData[4]);
			StatusManager.instance.cRimsA2 = int.Parse(outputData[5]);
			StatusManager.instance.cRimsB2 = int.Parse(outputData[6]);
			StatusManager.instance.cRimsC2 = int.Parse(outputData[7]);
			StatusManager.instance.cRimsD2 = int.Parse(outputData[8]);
			StatusManager.instance.cRimsE2 = int.Parse(outputData[9]);
			StatusManager.instance.cRimsF2 = int.Parse(outputData[10]);
			StatusManager.instance.cCurrentRim2 = int.Parse(outputData[11]);
		}
		if (cNumber == 3)
		{
			string dataS = PlayerPrefs.GetString("Car3"+"p"+pNumber);
			string undoS = PPL.UndoString(dataS);
			string[] outputData = undoS.Split('\t');
			StatusManager.instance.cPurchased3 = int.Parse(outputData[0]);
			StatusManager.instance.cLocked3 = int.Parse(outputData[1]);
			StatusManager.instance.cColor3 = int.Parse(outputData[2]);
			StatusManager.instance.cSpeed3 = int.Parse(outputData[3]);
			StatusManager.instance.cPickup3 = int.Parse(outputData[4]);
			StatusManager.instance.cRimsA3 = int.Parse(outputData[5]);
			StatusManager.instance.cRimsB3 = int.Parse(outputData[6]);
			StatusManager.instance.cRimsC3 = int.Parse(outputData[7]);
			StatusManager.instance.cRimsD3 = int.Parse(outputData[8]);
			StatusManager.instance.cRimsE3 = int.Parse(outputData[9]);
			StatusManager.instance.cRimsF3 = int.Parse(outputData[10]);
			StatusManager.instance.cCurrentRim3 = int.Parse(outputData[11]);
		}
	}
	
	public virtual void GameToOptions()
	{
		// Same order that OptionsToGame parses, so a value moved here must move there as well.
		string gOptionsS = StatusManager.instance.pShadowQ + "\t" + StatusManager.instance.pAaQ 
			+ "\t" + StatusManager.instance.pCarFXQ + "\t" + StatusManager.instance.pCameraFXQ 
			+ "\t" + StatusManager.instance.pTerrainQ + "\t" + StatusManager.instance.pMusicV
			+ "\t" + StatusManager.instance.pViewQ + "\t" + StatusManager.instance.pLowQ;
		string doOptions = PPL.DoString(gOptionsS);
		PlayerPrefs.SetString("Options"+profileNumber, doOptions);
	}
	
	/// <summary>
	/// Saves the twelve fields of one car under profileNumber. A carNum outside 0 to 3 writes
	/// nothing.
	/// </summary>
	public virtual void GameToCarPrefs(int carNum)
	{
		if (carNum == 0)
		{
			// The field order must match CarPrefsToGame's indices 0 to 11, or a reload puts values
			// into the wrong fields.
			string gData = StatusManager.instance.cPurchased0 + "\t" + StatusManager.instance.cLocked0
				+ "\t" + StatusManager.instance.cColor0 + "\t" + StatusManager.instance.cSpeed0
				+ "\t" + StatusManager.instance.cPickup0 + "\t" + StatusManager.instance.cRimsA0
				+ "\t" + StatusManager.instance.cRimsB0 + "\t" + StatusManager.instance.cRimsC0
				+ "\t" + StatusManager.instance.cRimsD0 + "\t" + StatusManager.instance.cRimsE0
				+ "\t" + StatusManager.instance.cRimsF0 + "\t" + StatusManager.instance.cCurrentRim0;
			string doData = PPL.DoString(gData);
			PlayerPrefs.SetString("Car0" + "p" + profileNumber, doData);
		}
		if (carNum == 1)
		{
			string gData = StatusManager.instance.cPurchased1 + "\t" + StatusManager.instance.cLocked1
				+ "\t" + StatusManager.instance.cColor1 + "\t" + StatusManager.instance.cSpeed1
				+ "\t" + StatusManager.instance.cPickup1 + "\t" + StatusManager.instance.cRimsA1
				+ "\t" + StatusManager.instance.cRimsB1 + "\t" + StatusManager.instance.cRimsC1
				+ "\t" + StatusManager.instance.cRimsD1 + "\t" + StatusManager.instance.cRimsE1
				+ "\t" + StatusManager.instance.cRimsF1 + "\t" + StatusManager.instance.cCurrentRim1;
			string doData = PPL.DoString(gData);
			PlayerPrefs.SetString("Car1" + "p" + profileNumber, doData);
		}
		if (carNum == 2)
		{
			string gData = StatusManager.instance.cPurchased2 + "\t" + StatusManager.instance.cLocked2
				+ "\t" + StatusManager.instance.cColor2 + "\t" + StatusManager.instance.cSpeed2
				+ "\t" + StatusManager.instance.cPickup2 + "\t" + StatusManager.instance.cRimsA2
				+ "\t" + StatusManager.instance.cRimsB2 + "\t" + StatusManager.instance.cRimsC2
				+ "\t" + StatusManager.instance.cRimsD2 + "\t" + StatusManager.instance.cRimsE2
				+ "\t" + StatusManager.instance.cRimsF2 + "\t" + StatusManager.instance.cCurrentRim2;
			string doData = PPL.DoString(gData);
			PlayerPrefs.SetString("Car2" + "p" + profileNumber, doData);
		}
		if (carNum == 3)
		{
			string gData = StatusManager.instance.cPurchased3 + "\t" + StatusManager.instance.cLocked3
				+ "\t" + StatusManager.instance.cColor3 + "\t" + StatusManager.instance.cSpeed3
				+ "\t" + StatusManager.instance.cPickup3 + "\t" + StatusManager.instance.cRimsA3
				+ "\t" + StatusManager.instance.cRimsB3 + "\t" + StatusManager.instance.cRimsC3
				+ "\t" + StatusManager.instance.cRimsD3 + "\t" + StatusManager.instance.cRimsE3
				+ "\t" + StatusManager.instance.cRimsF3 + "\t" + StatusManager.instance.cCurrentRim3;
			string doData = PPL.DoString(gData);
			PlayerPrefs.SetString("Car3" + "p" + profileNumber, doData);
		}
	}
	
	public virtual void GameToSecrets()
	{
		// Twenty entries, in the index order that SecretsToGame reads back.
		string gSecretsS = StatusManager.instance.secrets[0] + "\t" + StatusManager.instance.secrets[1]
			+ "\t" + StatusManager.instance.secrets[2] + "\t" + StatusManager.instance.secrets[3]
			+ "\t" + StatusManager.instance.secrets[4] + "\t" + StatusManager.instance.secrets[5]
			+ "\t" + StatusManager.instance.secrets[6] + "\t" + StatusManager.instance.secrets[7]
			+ "\t" + StatusManager.instance.secrets[8] + "\t" + StatusManager.instance.secrets[9]
			+ "\t" + StatusManager.instance.secrets[10] + "\t" + StatusManager.instance.secrets[11]
			+ "\t" + StatusManager.instance.secrets[12] + "\t" + StatusManager.instance.secrets[13]
			+ "\t" + StatusManager.instance.secrets[14] + "\t" + StatusManager.instance.secrets[15]
			+ "\t" + StatusManager.instance.secrets[16] + "\t" + StatusManager.instance.secrets[17]
			+ "\t" + StatusManager.instance.secrets[18] + "\t" + StatusManager.instance.secrets[19];
		string doSecrets = PPL.DoString(gSecretsS);
		PlayerPrefs.SetString("Secrets"+profileNumber, doSecrets);
	}
}
