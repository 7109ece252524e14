using UnityEngine;

public class LockOnManager : MonoBehaviour
{
    public PlayerController Temp;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Requires an object tagged Master carrying a PlayerController when this is enabled.
        Temp = GameObject.FindGameObjectWithTag("Master").GetComponent<PlayerController>();
        Temp.CamTemp.FollowRotation.AnglePerSecond = Temp.SnapSpeed;
        // Saved so lock-on mode persists across sessions; setting AnglePerSecond to 0 on disable
        // stops camera follow rotation.
        PlayerPrefs.SetInt("lockonmode", 1);
    }
    private void OnDisable()
    {
        Temp.CamTemp.FollowRotation.AnglePerSecond = 0;
        PlayerPrefs.SetInt("lockonmode", 0);
    }
}
