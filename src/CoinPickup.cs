using UnityEngine;

public class CoinPickup : MonoBehaviour
{
    public LevelManager Temp;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Temp.CurrentCoinsNumb++;
            Temp.ShowLootUI();
            // A coin also counts toward the kill total, so coins can trigger the level-clear or
            // boss sequence.
            Temp.EnemyKilled();
            // Deactivating rather than destroying keeps one pickup from counting twice.
            gameObject.SetActive(false);
        }
    }
}
