/*
 * Breaks a language text whose entries run together onto separate lines, using the keys of the
 * Italian_Reference dictionary, and writes the result to LANGUAGE_SPLIT.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LanguageSplitter : MonoBehaviour {

    string fileName = "MyFile.txt";

    // Use this for initialization
    void Start()
    {
        TextAsset tex = (TextAsset)Resources.Load("French_full");
        TextAsset tex_ita = (TextAsset)Resources.Load("Italian_Reference");
        string modified = tex.text;
        ByteReader stream = new ByteReader(tex_ita);
        Dictionary<string, string> dizionarytesto = stream.ReadDictionary();

        foreach (KeyValuePair<string, string> kp in dizionarytesto)
        {
            // A key is split off only when it is followed by = (with or without a space) and
            // preceded by a space, period, exclamation or question mark. The space is replaced and
            // the punctuation kept, so 'a=Hi. b=Yo!c=Ok' becomes three lines: a=Hi., b=Yo! and
            // c=Ok.
            modified = modified.Replace(" " + kp.Key + "=", "\n" + kp.Key + "=");
            modified = modified.Replace(" " + kp.Key + " =", "\n" + kp.Key + " =");
            modified = modified.Replace("." + kp.Key + "=", ".\n" + kp.Key + "=");
            modified = modified.Replace("." + kp.Key + " =", ".\n" + kp.Key + " =");
            modified = modified.Replace("!" + kp.Key + "=", "!\n" + kp.Key + "=");
            modified = modified.Replace("!" + kp.Key + " =", "!\n" + kp.Key + " =");
            modified = modified.Replace("?" + kp.Key + "=", "?\n" + kp.Key + "=");
            modified = modified.Replace("?" + kp.Key + " =", "?\n" + kp.Key + " =");
            Debug.Log(kp.Key);
        }

        File.WriteAllText("LANGUAGE_SPLIT", modified);

    }


    // Update is called once per frame
    void Update () {
	
	}
}
