using UnityEngine;


public class ChallengerTargets {
	public float bronze=0;
	public float silver=0;
	public float gold=0;
	public float userRecord=0;

	public float lastRecord=0;//Ultimo record sacra il sfida successo corrente
	public float lastPlay=0;//Ultimo risultato della sfida corrente

	public ChallengerTargets(float g, float s, float b)
	{
		bronze=b;
		silver=s;
		gold=g;
	}

	public override string ToString(){
		return string.Format("[ChallengerTargets b:{0:0.00} s:{1:0.00} g:{2:0.00} c:{3:0.00}]", bronze,silver,gold,userRecord);
	}
}
