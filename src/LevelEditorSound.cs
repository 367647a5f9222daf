/*
 * Keeps a single Entitas feature that runs PlayAudioSystem on the meta pool every frame, and the
 * object survives scene loads.
 */
using UnityEngine;
using Entitas;

public class LevelEditorSound : MonoBehaviour
{
	Systems _systems;

	Pool _metaPool;

	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () 
	{
		_systems = new Feature("Level Editor Sound");

		_metaPool = Pools.meta;
		
		//Audio
		_systems.Add(_metaPool.CreateSystem(new PlayAudioSystem(AudioPlayer.instance)));

		_systems.Initialize ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		_systems.Execute();
	}
}
