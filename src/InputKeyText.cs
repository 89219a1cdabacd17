/*
 * Shows the key bound to the action stored under KeyPrefCode in PlayerPrefs and lets the player
 * rebind it: changeClick puts the label into a waiting state, Update saves the next keyboard key,
 * and Reload redraws the label.
 */
using UnityEngine;

public class InputKeyText : MonoBehaviour
{
    public string KeyPrefCode;
    public UILabel LblKey;

    private bool changing;
    private int changeFrame;

    public void OnEnable()
    {
        // Creating an instance makes the static constructor run first, so default bindings exist
        // before the read below.
        new InputKeys();
        LblKey.text = string.Format("[ {0} ]", ((KeyCode)PlayerPrefs.GetInt(KeyPrefCode, 0)));
    }

    public void Reload()
    {
        this.OnEnable();
    }

    public void changeClick()
    {
        LblKey.text = "PRESS...";
        changing = true;
        changeFrame = Time.frameCount;
    }

    // The first key pressed after the click (mouse buttons aside) becomes this action's key.
    void Update()
    {
        if (!changing || Time.frameCount == changeFrame || !Input.anyKeyDown)
            return;
        foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode)))
        {
            // Codes from Mouse0 upward are mouse and joystick buttons, so only keyboard codes are
            // accepted.
            if (key < KeyCode.Mouse0 && Input.GetKeyDown(key))
            {
                PlayerPrefs.SetInt(KeyPrefCode, (int)key);
                changing = false;
                Reload();
                return;
            }
        }
    }
}
