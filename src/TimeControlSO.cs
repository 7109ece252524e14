using System.Collections;
using UnityEngine;

/// <summary>
/// The Magic Wave's time effect: slows the game, then brings normal speed back after Duration
/// real seconds, unless a pause or panel has set another speed meanwhile.
/// </summary>
public class TimeControlSO : ScriptableObject
{
    public float SlowTimeScale = 0.3f;
    public float Duration = 1.5f;

    public void Trigger()
    {
        Time.timeScale = SlowTimeScale;
        // An asset runs no coroutines, so a runner object waits out the effect.
        GameObject Runner = new GameObject("TimeControlRunner");
        Runner.AddComponent<TimeControlRunner>().StartCoroutine(RestoreTime(Runner));
    }

    IEnumerator RestoreTime(GameObject Runner)
    {
        yield return new WaitForSecondsRealtime(Duration);
        // A pause or panel that stopped the game meanwhile keeps it stopped; its resume restores speed.
        if (Time.timeScale == SlowTimeScale)
        {
            Time.timeScale = 1;
        }
        Destroy(Runner);
    }
}
