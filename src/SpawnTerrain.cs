/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class SpawnTerrain : MonoBehaviour
{
	
	void Start()
	{
	}
	
	void Update()
	{
		
	}
}
