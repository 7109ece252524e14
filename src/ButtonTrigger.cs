using UnityEngine;

public class ButtonTrigger : MonoBehaviour
{
    public GameObject DialoguePanel;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The panel shows only while the Player-tagged collider is inside this trigger and hides again
    /// when it leaves.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DialoguePanel.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DialoguePanel.SetActive(false);
        }
    }

}
