/*
 * Runs the timed splash sequence before login. Awake hides the logo, skids, smoke and login GUI.
 * Stager fades one splash in and out, slides the car past, shows skids and smoke, starts the main
 * music and fades the second splash. The login GUI is enabled only in the editor, or when both the
 * page URL host and the source URL host match a listed portal.
 */
using UnityEngine;
using System.Collections;

public class SplashStager : MonoBehaviour {
public BrilaraSplash hScript;
public SACSplash sacScript;
public GUITexture sacLogo;
public GUITexture skidA;
public GUITexture skidB;
public GUITexture car;
public ParticleEmitter smoke;
public ParticleEmitter smoke2;
public ParticleRenderer smokeRen;
public ParticleRenderer smokeRen2;
public LoginGUI loginGUI;

public void Awake() {
	loginGUI.enabled = false;
	sacLogo.enabled = false;
	skidA.enabled = false;
	skidB.enabled = false;
	smoke.emit = false;
	smokeRen2.enabled = false;
	SendMessage("Music1", "KEY1_PLACEHOLDER");
	SendMessage("Music2", "KEY2_PLACEHOLDER");
}

public void Start() {
	StartCoroutine (Stager());
}

public IEnumerator Stager() {
	yield return new WaitForSeconds(0.1f);
	PPManager.instance.Init();
	yield return new WaitForSeconds(0.9f);
	audio.Play();
	hScript.StartCoroutine(hScript.FadeInTexture(0.65f));
	yield return new WaitForSeconds(3f);
	hScript.StartCoroutine(hScript.FadeOutTexture(1f));
	yield return new WaitForSeconds(1f);
	hScript.enabled = false;
	yield return new WaitForSeconds(0.3f);
	StartCoroutine(CarPass());
	yield return new WaitForSeconds(0.1f);
	skidA.enabled = true;
	skidB.enabled = true;
	sacLogo.enabled = true;
	smokeRen2.enabled = true;
	smoke.emit = true;
	yield return new WaitForSeconds(0.5f);
	GameManager.instance.PlayMainMusic(true);
	smoke2.emit = false;
	yield return new WaitForSeconds(2f);
	smoke.emit = false;
	yield return new WaitForSeconds(1f);
	sacScript.StartCoroutine(sacScript.FadeOutTexture(1f));
	
	if (Application.isEditor) {
	yield return new WaitForSeconds(0.3f);
	loginGUI.enabled = true;
	loginGUI.InitLogin();
	} else
	{
	string dFull = Application.absoluteURL;
	string[] dShort = dFull.Split("://"[0]);
	string[] dBase = dShort[1].Split("/"[0]);
	if (dBase[2] == "www.portal-one.example" || dBase[2] == "portal-one.example" || dBase[2] == "www.portal-two.example" || dBase[2] == "portal-two.example") {
	
	string sFull = Application.srcValue;
	string[] sShort = sFull.Split("://"[0]);
	string[] sBase = sShort[1].Split("/"[0]);
	if (sBase[2] == "www.portal-one.example" || sBase[2] == "portal-one.example" || sBase[2] == "www.portal-two.example" || sBase[2] == "portal-two.example") {
	yield return new WaitForSeconds(0.3f);
	loginGUI.enabled = true;
	loginGUI.InitLogin();
	}
	}
	}
}

public IEnumerator CarPass() {
// Slides the car vertically from y -3 to 3 over 0.2 seconds, then hides it.
float t = 0;
while(t < 0.2f) {
float yPos = Mathf.Lerp(-3,3,(t/0.2f));
Vector3 newPos = car.transform.position;
newPos.y = yPos;
car.transform.position = newPos;
yield return null;
t += Time.deltaTime;
}
car.enabled = false;
}

}
