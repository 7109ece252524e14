using UnityEngine;

public class CameraHelper : MonoBehaviour
{
    public GameObject CutSceneCam;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Copies position every frame, so the cutscene camera tracks this object but keeps its own
        // rotation.
        CutSceneCam.transform.position = transform.position;
    }

    
}
