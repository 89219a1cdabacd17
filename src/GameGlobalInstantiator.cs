/*
 * Applies quality settings on every Awake, passing the MainMenu flag. The shared "GameGlobal"
 * resource is loaded and instantiated only once per run, because the static flag survives scene
 * changes.
 */
using UnityEngine;

public class GameGlobalInstantiator : MonoBehaviour {

    private static bool alreadyInstantiate = false;
    public bool MainMenu=false;
	// Use this for initialization
	void Awake () {
        QualitySet.Init(MainMenu);
		if (!alreadyInstantiate)
        {
            Instantiate(Resources.Load("GameGlobal"));
            alreadyInstantiate = true;
        }
	}
}
