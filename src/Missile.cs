/*
 * Declares a Follow/Attack mode enum; its Start and Update hooks are empty.
 */
using UnityEngine;

public class Missile : MonoBehaviour 
{

    public enum Mode
    {
        Follow,
        Attack
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
