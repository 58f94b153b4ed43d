// Stand-ins for the effect package's helpers: stop a looping particle system after a while, and
// destroy the effect's object once its particles are gone.
using UnityEngine;

public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;

	void Update()
	{
		effectDuration -= Time.deltaTime;
		if (effectDuration <= 0f) GetComponent<ParticleSystem>().Stop();
	}
}

public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
	{
		if (!GetComponent<ParticleSystem>().IsAlive()) Destroy(gameObject);
	}
}
