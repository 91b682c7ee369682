/*
 * Pushes each live particle of this object's ParticleSystem along x. For example, direction -1
 * with FORCE 2 adds -2 to each particle's x velocity.
 */
using UnityEngine;

public class windParticles : MonoBehaviour {

	public float FORCE = 2f;

	public void AddForceToParticles(int direction) {
		ParticleSystem system = GetComponent<ParticleSystem>();
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[system.particleCount];
		int count = system.GetParticles(particles);
		for(int i = 0; i < count; i++) {
			particles[i].velocity += new Vector3(direction * FORCE, 0, 0);
		}
		system.SetParticles(particles, count);
	}
}
