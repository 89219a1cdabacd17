/*
 * Loads the buildcode text resource once into a static string, and a companion component shows
 * that string in its NGUI label at Start.
 */
using UnityEngine;

public class DynamicBuildCode {

       public static string BuildCode;

	    static DynamicBuildCode() {
	     BuildCode = string.Empty;
		 BuildCode = ((TextAsset)Resources.Load("buildcode")).text;
	  }
}

public class DynamicBuildCodeNGUILabel : MonoBehaviour {
    void Start() {
		
		GetComponent<UILabel>().text = DynamicBuildCode.BuildCode;
			
		}
	}
