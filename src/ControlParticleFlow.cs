/*
 * Steers the alive particles of this emitter toward the CircleSun object in LateUpdate. While the
 * sun's controlled flag is set, each particle is pushed toward the sun. Otherwise each particle's
 * velocity decays by 5% per frame. Particles within 0.3 units of the sun lose 5% of their
 * remaining lifetime per frame.
 */
using UnityEngine;

public class ControlParticleFlow : MonoBehaviour {

    ParticleSystem m_System;
    ParticleSystem.Particle[] m_Particles;
    
    public float speed = 15;
    public float SizeVar = 15;

    GameObject sun;

    private Bird birdLogic;
    private Sun sunLogic;


    void Start()
    {
        m_System = GetComponent<ParticleSystem>();

        // The buffer is sized to maxParticles so GetParticles can copy every alive particle.
        m_Particles = new ParticleSystem.Particle[m_System.maxParticles];

        sun = GameObject.Find("CircleSun");
        birdLogic = GameObject.Find("Bird").GetComponent<Bird>();
        sunLogic = sun.GetComponent<Sun>();
    }


    void LateUpdate()
    {
        int numParticlesAlive = m_System.GetParticles(m_Particles);

        // The frame's work is skipped only when the bird's controlPsOn flag is off and no particle
        // is alive.
        if (birdLogic.controlPsOn == false && numParticlesAlive == 0)
        {
            return;
        }

        for (int i = 0; i < numParticlesAlive; i++)
        {
            // This uses the emitter's position rather than the particle's, so every particle gets
            // the same rotation.
            Vector2 sunDirection = (sun.transform.position - this.transform.position).normalized;

            float angle = Helpers.GetAngle(sunDirection, new Vector2(1, 0));

            m_Particles[i].rotation = angle + 90;

            Vector3 direction = sun.transform.position - m_Particles[i].position;

            if (direction.magnitude < 0.3f)
            {
                m_Particles[i].lifetime *= 0.95f;
            }
            else
            {
            }

            direction.z = this.transform.position.z; //same z coord as the emitter
            
            if(sunLogic.controlled == false)
            {
                m_Particles[i].velocity *= 0.95f;
            }
            else
            {
                // The speed grows with distance: with speed 15 and a particle 2 units away, it
                // moves at 17 units per second.
                m_Particles[i].velocity = direction.normalized * (speed + direction.magnitude);
            }
        }

        m_System.SetParticles(m_Particles, numParticlesAlive);
    }
}
