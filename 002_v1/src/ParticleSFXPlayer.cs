/*
 * Plays a "drops" sound through the audio manager when a particle is about to die, at most once
 * per pause. On each late update the live particles are copied into a reused buffer. While the
 * timer is below 0.2 s it only advances. Once the timer reaches 0.2 s, the particles are scanned
 * and the sound plays.
 */
using UnityEngine;
using v1;

public class ParticleSFXPlayer : MonoBehaviour {
	
	[SerializeField]
	private ParticleSystem m_System;
	
	private ParticleSystem.Particle[] m_Particles;

	private float playingSoundTime;
	private bool isSoundPlaying;
	private float playingSoundPeriodThreshold = 0.2f;

	private void LateUpdate()
	{
		InitializeIfNeeded();
		int numberParticlesAlive = m_System.GetParticles(m_Particles);
		// This is the pause after each sound; at 60 fps about 12 frames pass before particles are
		// checked again.
		if (playingSoundTime < playingSoundPeriodThreshold)
		{
			isSoundPlaying = false;
			playingSoundTime += Time.deltaTime;
			return;
		}
		
		for (int i = 0; i < numberParticlesAlive; i++)
		{
			// The first particle in its last 0.016 s of life plays the sound, once a frame, and
			// starts the pause.
			if (m_Particles[i].remainingLifetime <= 0.016f)
			{
				isSoundPlaying = true;
				playingSoundTime = 0f;
				AudioManager.inst.PlayEnvironmentSound("drops");
				break;
			}
		}
		
	}
	
	private void InitializeIfNeeded()
	{
		if (m_System == null)
			m_System = GetComponent<ParticleSystem>();
		
		// The buffer is regrown whenever maxParticles exceeds its length, so GetParticles can copy
		// every live particle.
		if (m_Particles == null || m_Particles.Length < m_System.maxParticles)
			m_Particles = new ParticleSystem.Particle[m_System.maxParticles];
	}

}
