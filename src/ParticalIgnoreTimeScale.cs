/*
 * Advances the attached ParticleSystem by real elapsed time each frame through Simulate, so it
 * keeps playing whatever Time.timeScale is. lastTime is reset after each step, so each call covers
 * only the gap since the previous frame.
 */
using System.Runtime.Remoting;
using UnityEngine;

public class ParticalIgnoreTimeScale : MonoBehaviour
{
    private double lastTime;
    private ParticleSystem particle;
    private float deltaTime;

    private void Awake()
    {
        this.particle = GetComponent<ParticleSystem>();
    }

    private void Start()
    {
        this.lastTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        this.deltaTime = (Time.realtimeSinceStartup - (float)lastTime);
        this.particle.Simulate(this.deltaTime, true, false);
        this.lastTime = Time.realtimeSinceStartup;
    }
}
