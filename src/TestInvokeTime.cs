/*
 * Times two 5-second Invoke delays in real time, the second after halving Time.timeScale; Invoke
 * counts scaled time, so the second should report about 10 seconds.
 */
using UnityEngine;

public class TestInvokeTime : MonoBehaviour
{
    private float startTime;

    private void Start()
    {
        startTime = Time.realtimeSinceStartup;

        Invoke("TestMethod", 5f);
    }

    private void TestMethod()
    {
        print("Real time taken 1: " + (Time.realtimeSinceStartup - startTime));
        startTime = Time.realtimeSinceStartup;
        Time.timeScale = 0.5f;
        Invoke("TestMethod2", 5f);

    }

    private void TestMethod2()
    {
        print("Real time taken 2: " + (Time.realtimeSinceStartup - startTime));

    }
}
