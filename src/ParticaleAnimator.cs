/*
 * Steps its ParticleSystem by real elapsed time every frame through Simulate with restart off, so
 * the effect keeps moving even when Time.timeScale is 0.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {

    private ParticleSystem _particleSystem;//该粒子系统
    private double lastTime;
    void Awake() {
        _particleSystem = GetComponent<ParticleSystem>();
    }

	void Start () {
        lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
        // The step is the unscaled number of seconds since the previous frame; at 60 fps that is
        // about 0.0167.
        float step = Time.realtimeSinceStartup - (float)lastTime;
        _particleSystem.Simulate(step, true, false);
        lastTime = Time.realtimeSinceStartup;
	}
}
