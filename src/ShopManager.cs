using UnityEngine;

public class ShopManager : MonoBehaviour
{
    // One price per sword slot 0-11, in the order of PlayerController.Swords.
    public int[] ItemPrices;
    public GameObject ShopMessagePanel;

    public void BuyItem(int item)
    {
        // With too little cash nothing is bought.
        if (PlayerPrefs.GetInt("playercash") >= ItemPrices[item])
        {
            PlayerPrefs.SetInt("playercash", PlayerPrefs.GetInt("playercash") - ItemPrices[item]);
            PlayerPrefs.SetInt("item" + item + "unlocked", 1);
            // A broken sword bought again is whole.
            PlayerPrefs.SetFloat("item" + item + "health", 1f);
            ShopMessagePanel.SetActive(true);
            // The player refreshes its lock icons and repair texts on the next frame.
            PlayerController.IsSwordCheck = true;
        }
    }
}
