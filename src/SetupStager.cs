/*
 * Steps through setup panels one at a time. Start hides them all and InitStager shows the first.
 * NextStage and PreviousStage hide the neighbouring panel, then after a quarter second show the
 * requested one and send it InitPanel.
 */
using UnityEngine;
using System.Collections;

public class SetupStager : MonoBehaviour
{
public GameObject [] stages; // each panel in sequence
public GameObject mirrorPlane;
public int currentstage;
public AudioClip[] guiSFX;
/// <summary>
/// There are five volume entries, so SetupSFX only accepts sNum from 0 to 4, and guiSFX must be at
/// least that long.
/// </summary>
private float[] guiSFXVolume = new float[] {0.7f, 0.5f, 1f, 0.5f, 1f};

public void Awake(){
	if(GameManager.instance.lowQ) Destroy(mirrorPlane);
}

public void Start() {
	for(int a = 0; a < stages.Length; a++)	stages[a].active = false;
}

public void InitStager() {
	currentstage = 0;
	stages[currentstage].active = true;
	stages[currentstage].SendMessage("InitPanel");
}

/// <summary>
/// stageNum must be at least 1, since the panel just before it is hidden.
/// </summary>
public IEnumerator NextStage(int stageNum) {
	stages[stageNum-1].active = false;
	currentstage = stageNum;
	yield return new WaitForSeconds(0.25f);
	stages[currentstage].active = true;
	stages[currentstage].SendMessage("InitPanel");
	GameManager.instance.DisplayPrefs(true);
}

public IEnumerator PreviousStage(int stageNum) {
	stages[stageNum+1].active = false;
	currentstage = stageNum;
	yield return new WaitForSeconds(0.25f);
	stages[currentstage].active = true;
	stages[currentstage].SendMessage("InitPanel");
	GameManager.instance.DisplayPrefs(true);
}

public void SetupSFX(int sNum) {
	audio.volume = guiSFXVolume[sNum];
	audio.clip = guiSFX[sNum];
	audio.Play();
}
}
