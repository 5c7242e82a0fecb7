/*
 * Returns this particle effect's GameObject to the shared object pool as soon as its particle
 * system is no longer playing, checked every frame.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class TPRepoolFinishedPS : MonoBehaviour
{
	// Code
	ParticleSystem _ps;
	
	void Awake()
	{
		_ps = GetComponent<ParticleSystem>();
	}
	
	void Update()
	{
		if(!_ps.isPlaying)
		{
			TPSingleton<TPObjectPool>.Get().PoolObject(gameObject);
		}
	}
}
