using UnityEngine;

/// <summary>
/// The game's shared state. Its counters and the sound setting are static, so they survive scene
/// loads. Each scene holds one, beside the AudioSource that plays the click.
/// </summary>
public class AppController : MonoBehaviour
{
    public static bool isMusic = true;
    public static int ItemsDone;
    public static int mins;
    public static int Score;
    private static AppController current;

    public void Awake()
    {
        current = this;
    }

    public static void ClickSound()
    {
        current.GetComponent<AudioSource>().Play();
    }
}
