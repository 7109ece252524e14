using System.Collections;
using UnityEngine;

/// <summary>
/// The Magic Wave's time effect: slows the game, then brings normal speed back after Duration
/// real seconds.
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
        Time.timeScale = 1;
        Destroy(Runner);
    }
}
