/*
 * Sets up a level as it loads: it gives challenge game modes their own music clip, applies terrain
 * detail settings chosen by StatusManager.instance.pTerrainQ, and then removes itself.
 */
using UnityEngine;
using System;

///////////////////////////////////////////////////////////////
//SUPPLIES QUALITY EFFECTS AND TERRAIN SETUP TO LEVELS
//09-25-13
///////////////////////////////////////////////////////////////
[Serializable]
public class QualityManager : MonoBehaviour
{
	public AudioClip challengeMusic;
	
	public virtual void Awake()
	{
		// Game modes 1 and 2 get challengeMusic; other modes keep the clip already assigned.
		if (GameManager.instance.gameMode == 1 || GameManager.instance.gameMode == 2)
			GameManager.instance.mainMusic.clip = challengeMusic;
		SetTerrain();
	}
	
	public virtual void SetTerrain()
	{
		// pTerrainQ 1 keeps the terrain's scene settings, 0 lowers detail and distances, and 2
		// raises them; any other value changes nothing.
		if (StatusManager.instance.pTerrainQ != 1)
		{
			if (StatusManager.instance.pTerrainQ == 0)
			{
				Terrain.activeTerrain.heightmapPixelError = 15;
				Terrain.activeTerrain.basemapDistance = 450;
				Terrain.activeTerrain.treeDistance = 1000;
				Terrain.activeTerrain.treeBillboardDistance = 100;
				Terrain.activeTerrain.treeMaximumFullLODCount = 10;
			}
			if (StatusManager.instance.pTerrainQ == 2)
			{
				Terrain.activeTerrain.heightmapPixelError = 3;
				Terrain.activeTerrain.basemapDistance = 1000;
				Terrain.activeTerrain.treeDistance = 2500;
				Terrain.activeTerrain.treeBillboardDistance = 500;
				Terrain.activeTerrain.treeMaximumFullLODCount = 50;
			}
		}
		// Removes only this component, not its GameObject, once the settings are applied.
		UnityEngine.Object.Destroy(this);
	}
	
	public virtual void Main()
	{
	}
}
