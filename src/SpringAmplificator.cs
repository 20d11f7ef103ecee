/*
 * Ramps a ConfigurableJoint's linear limit spring up while it has a connected body, and drops it
 * to zero when it has none.
 */
using UnityEngine;

public class SpringAmplificator : MonoBehaviour {
	private ConfigurableJoint cj;
	private SoftJointLimitSpring limitSpring;
	private float MaxSpringPower = 550;
	private float SpringPowerAcceleration = 150;

	// Use this for initialization
	void Start () {
		cj = GetComponent<ConfigurableJoint>();
		limitSpring = new SoftJointLimitSpring();
		limitSpring.damper = 200;
	}
	
	// Update is called once per frame
	void Update () {
		// Resetting here makes each new connection ramp again from zero.
		if (cj.connectedBody == null)
		{
			limitSpring.spring = 0;
			cj.linearLimitSpring = limitSpring;
			return;
		}
		if (cj.linearLimitSpring.spring < MaxSpringPower)
		{
			// At 150 per second the spring climbs from 0 past 550 in about 3.7 s.
			limitSpring.spring = cj.linearLimitSpring.spring + SpringPowerAcceleration * Time.deltaTime;
			cj.linearLimitSpring = limitSpring;
		}
	}
}
