using UnityEngine;

/// <summary>
/// Holds TimeControlSO's coroutine, since an asset cannot run one itself.
/// </summary>
public class TimeControlRunner : MonoBehaviour
{
}
