/*
 * Quits the app when Escape is pressed twice within about a second; the object survives scene
 * loads.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    public float ButtonCooler;
    public int ButtonCount;

    public ExitButton()
    {
        ButtonCooler = 1f;
    }

    public void Start()
    {
        DontDestroyOnLoad(gameObject);

    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            if (ButtonCooler > 0 && ButtonCount == 1)
                Application.Quit();
            else
            {
                ButtonCooler = 1f;
                ButtonCount++;
            }

        // ButtonCooler counts down in seconds, and when it runs out the first press is forgotten.
        if (ButtonCooler > 0)
            ButtonCooler -= 1 * Time.deltaTime;
        else
            ButtonCount = 0;
    }
}
