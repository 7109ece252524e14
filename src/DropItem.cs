using UnityEngine;

public class DropItem : MonoBehaviour
{
    public LevelManager LevelTemp;
    public GameObject CoinsPrefab;
    public GameObject LocationObj;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DropCoin()
    {
        GameObject PinkCoin = Instantiate(CoinsPrefab, LocationObj.transform.position, LocationObj.transform.rotation);
        // Spawned coins need the level manager assigned here, since a prefab cannot hold a scene
        // reference.
        PinkCoin.GetComponent<CoinPickup>().Temp = LevelTemp;
    }
}
