/*
 * Compares language files loaded from Resources as ByteReader dictionaries. Start runs Test2 on
 * six languages, which warns for each key of the Italian file that the given language lacks. The
 * Start(string) overload merges the f18 folder's copy of a language into the base one: differing
 * values are logged beside the Italian text and replaced with the f18 value. The merged table and
 * the log are then written to disk, and Test2 checks the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LanguageF18Compare : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        Test2("French");
        Test2("German");
	    Test2("Spanish");
	    Test2("English");
        Test2("Chinese");
	    Test2("Russian");
	}
    
    void Start(string filename)
    {
        TextAsset texNG = (TextAsset)Resources.Load(filename);
        TextAsset tex = (TextAsset)Resources.Load("f18/"+filename);
        TextAsset ita = (TextAsset)Resources.Load("Italian");

        ByteReader stream = new ByteReader(texNG);
        Dictionary<string, string> labelsNG = stream.ReadDictionary();

        ByteReader stream2 = new ByteReader(tex);
        Dictionary<string, string> labels = stream2.ReadDictionary();

        ByteReader streamIt = new ByteReader(ita);
        Dictionary<string, string> labelsIta = streamIt.ReadDictionary();
        
        string errorLog = string.Empty;
        // Only keys present in both files are compared. Keys found only in the f18 file are not
        // added, and landingcompetition keeps its base value.
        foreach (KeyValuePair<string, string> kp in labels)
        {
            if (kp.Key.Equals("landingcompetition"))
                continue;

            if (!labelsNG.ContainsKey(kp.Key))
                continue;
            
            string labelngval = labelsNG[kp.Key];
            string labelval = labels[kp.Key];
            
            if (!labelngval.Equals(labelval))
            {
                string debug = (string.Format("{4} {0} f18:{1} EL:{2} ITA:{3}", kp.Key, labelval, labelngval, labelsIta[kp.Key], filename));
                Debug.Log(debug);
                errorLog += debug+"\n";
                // labelsNG is a different dictionary from labels, which is being enumerated, so
                // changing it here does not disturb the loop.
                labelsNG.Remove(kp.Key);
                labelsNG.Add(kp.Key, labelval);
            }
        }

        string ss = string.Empty;
        foreach (var item in labelsNG)
            ss += item.Key + "=" + item.Value.Replace("\n", "\\n") + "\n";

        File.WriteAllText("LANGUAGE_"+filename, ss);
        File.WriteAllText("LOGGER"+filename, errorLog);

        Test2(filename);
    }

    void Test2(string filename)
    {
        TextAsset tex_ita = (TextAsset)Resources.Load("Italian");
        ByteReader streamIt = new ByteReader(tex_ita);
        Dictionary<string, string> labelsIta = streamIt.ReadDictionary();

        TextAsset tex = (TextAsset)Resources.Load(filename);

        ByteReader stream2 = new ByteReader(tex);
        Dictionary<string, string> labelsNG = stream2.ReadDictionary();

        string errorLog = string.Empty;
        foreach (KeyValuePair<string, string> kp in labelsIta)
        {

            if (!labelsNG.ContainsKey(kp.Key))
                Debug.LogWarning(filename+" non contiene " + kp.Key);
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
