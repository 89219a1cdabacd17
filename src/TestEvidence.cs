using UnityEngine;

public class TestEvidence : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > 2)
        {
            gameObject.SendMessage("Evidence", "down", SendMessageOptions.DontRequireReceiver);
            enabled = false;
        }
    }
}
