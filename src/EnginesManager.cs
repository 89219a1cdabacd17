/*
 * Collects the engines below this object and merges them into one power and noise result. Awake
 * links each child engine to this manager and its fuel manager and numbers the engines in child
 * order, which the indexer then uses. getPowerFactor asks each engine for its power, which can
 * shut down an engine that has run dry. It sums left, right and total power, counts the running
 * engines and merges their noise.
 */
using UnityEngine;

/// <summary>
/// Gestisce 1/2/4 motori
/// </summary>
public class EnginesManager : MonoBehaviour {

	public FuelManager fuelManager;
    public Engine[] engines;

	public struct EnginePowerResult{
		public float powerLeft;
		public float powerRight;
		public float powerFactor;
		public float powerBalance;
        public Engine.EngineNoiseData noiseData;

        public int numberOfEngineWord;
	}

    void Awake()
    {
        engines = GetComponentsInChildren<Engine>();

        int i = 0;

        foreach (Engine e in engines)
        {
            e.engineManager = this;
			e.fuelManager = fuelManager;
            e.engineIndex = i;
            i++;            
        }
    }

    public EnginesManager.EnginePowerResult getPowerFactor()    
    {
        EnginesManager.EnginePowerResult result=new EnginesManager.EnginePowerResult();
		result.powerFactor = 0;
		result.powerBalance=0;
		result.powerLeft = 0;
		result.powerRight = 0;
        result.numberOfEngineWord=0;
		foreach (Engine e in engines) {
			float resultPower=e.getResultPower();
			// Each engine adds half its balance times its power, and a running engine adds half
			// its balance again.
			result.powerBalance+=e.balanceFactor*resultPower*0.5f;
			result.powerFactor+=resultPower;
			if(e.balanceFactor>=1)
				result.powerRight+=resultPower;
			else
				result.powerLeft+=resultPower;

            if (e.CurrentEngineState == Engine.EngineState.Started)
            {
                result.numberOfEngineWord++;
                result.powerBalance += e.balanceFactor * 0.5f;
            }

            result.noiseData.add(e.getNoiseData());

		}
        // Side totals are divided by half the engine count, so with four engines, two right
        // engines at full power give powerRight 1. Any balanceFactor below 1 counts as left.
        result.powerLeft /= engines.Length / 2f;
        result.powerRight /= engines.Length / 2f;
        result.powerFactor /= engines.Length;
        result.noiseData.Equalize(engines.Length);
		return result;
    }

	public void setAveragePowerRequested(float requestPower){
		foreach (Engine e in engines) {
			// Every engine gets the same request; each one's efficiency and state decide what it
			// actually delivers.
			e.requestPower=requestPower;
		}
	}
	
	/// <summary>
	/// Gets the <see cref="Engine"/> with the specified key.
	/// </summary>
	/// <param name="key">Engine Index</param>
	/// <returns>The <see cref="Engine"/>.</returns>
	public Engine this[int key]{
		get{
			return engines[key];
		}
	}
    
    public Engine.EngineNoiseData getReplayNoiseData()
    {
        Engine.EngineNoiseData result=new Engine.EngineNoiseData();
        foreach (Engine e in engines) {
            result.add(e.getNoiseData());
		}
        result.Equalize(engines.Length);
        return result;
    }

    
}
