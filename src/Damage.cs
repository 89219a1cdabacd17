using UnityEngine;
using System;
using Rand = UnityEngine.Random;

public class Damage {
	
	/* Fields */
	
	public float probability;  // 0.0 ... 100.0
    public int maxOccur;       // after nth occurency the damage is impossible
	public float recoverableProbability; // 0.0 ... 1.0 probability for recover
	public int numberOfAttemForRecovery; // number of attem in flight to succeed in recover from this damage, . eg: gear blocked, piloto can try to relase in flight few time before success, gear missing in this situacion is not a recoverable damage
	
	public bool isCurrentyDamaged;
	public float damageAmount;   // 1-100% amount of damage most of the time 100, but some situazione are full damaged and others are partially damaged
	
	public bool rendered;
	
	/* Constructors */
	
	public Damage( bool startDamaged = false ) {
		probability = 0f;
        maxOccur = 0;
        damageAmount = 0;
		rendered = false;

        recoverableProbability = 0f;
        numberOfAttemForRecovery = 9999;
	
        isCurrentyDamaged = startDamaged;
    }
	
	
	/* Methods */
	
	public bool RepairWillSuccess () {
        bool willSucceed = (Rand.Range(0f,100f)/100f > (1f-this.recoverableProbability));
        Debug.Log ("Repair Try, success:"+willSucceed +"recoverableProbability:"+this.recoverableProbability+" numberOfAttemp:"+numberOfAttemForRecovery);

        if (!willSucceed) {
            return false;
        }

        if (this.numberOfAttemForRecovery == 1) {
            return true;
        }
		
        this.numberOfAttemForRecovery--;
        return false;
    }
}
