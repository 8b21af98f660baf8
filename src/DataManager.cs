/*
 * Stores progress in PlayerPrefs: the highest unlocked level, the coin total, the selected vehicle
 * and a purchase flag for each vehicle, calling Save after every write. It is a scene singleton
 * that lives across scene loads. IncrementCurrentLevel reads GameManager's current level to decide
 * whether to advance.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{

    private static DataManager _instance;

    private static string CURRENTLEVEL_KEY = "currentlevel";
    private static string TOTALCOINS_KEY = "totalcoins";
    private static string SELECTEDVEHICLE_KEY = "selectedvehicle";
    private static string PURCHASEDVEHICLE_KEY = "purchasedvehicle";

    /// <summary>
    /// This only searches the scene, so it returns null when no DataManager exists.
    /// </summary>
    public static DataManager getInstance
    {
        get
        {
            //check if instance is null
            if (_instance == null)
            {
                _instance = FindObjectOfType<DataManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            DestroyImmediate(_instance);
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // Marks vehicle 0 as owned on every Awake, so IsVehiclePurchased(0) returns true
        // afterwards.
        SetPurchasedVehicle(0);
    }

    public int GetCurrentLevel()
    {
        // Defaults to 1 when nothing has been saved yet.
        return PlayerPrefs.GetInt(CURRENTLEVEL_KEY, 1);
    }

    public void IncrementCurrentLevel()
    {
        int currentlev = PlayerPrefs.GetInt(CURRENTLEVEL_KEY, 1);
        // Advances only when the level just played is the highest unlocked one: with 3 saved,
        // playing level 3 saves 4, while replaying level 2 leaves 3.
        if (GameManager.getInstance.currentLevel == currentlev)
        {
            currentlev++;
            PlayerPrefs.SetInt(CURRENTLEVEL_KEY, currentlev);
            PlayerPrefs.Save();
        }
    }

    public int GetTotalCoins()
    {
        return PlayerPrefs.GetInt(TOTALCOINS_KEY, 0);
    }

    public void AddCoins(int coins)
    {
        int totalCoins = PlayerPrefs.GetInt(TOTALCOINS_KEY, 0);
        totalCoins = totalCoins + coins;
        PlayerPrefs.SetInt(TOTALCOINS_KEY, totalCoins);
        PlayerPrefs.Save();
    }


    public void DeductCoins(int coins)
    {
        int totalCoins = PlayerPrefs.GetInt(TOTALCOINS_KEY, 0);
        totalCoins = totalCoins - coins;
        PlayerPrefs.SetInt(TOTALCOINS_KEY, totalCoins);
        PlayerPrefs.Save();
    }

    public int GetSelectedVehicle()
    {
        return PlayerPrefs.GetInt(SELECTEDVEHICLE_KEY, 0);
    }

    public void SetSelectedVehicle(int vehicleIndex)
    {
        PlayerPrefs.SetInt(SELECTEDVEHICLE_KEY, vehicleIndex);
        PlayerPrefs.Save();
    }

    public bool IsVehiclePurchased(int vehicleindex)
    {
        bool isAvailable = false;
        // Each vehicle has its own key, so index 2 reads purchasedvehicle2; only a stored 1 counts
        // as owned, and a missing key reads as 0.
        string tempKey = PURCHASEDVEHICLE_KEY + vehicleindex;
        if (PlayerPrefs.GetInt(tempKey, 0) == 1)
        {


            isAvailable = true;
        }
        else
        {
            isAvailable = false;
        }
        return isAvailable;
    }


    public void SetPurchasedVehicle(int vehicleindex)
    {
        string tempKey = PURCHASEDVEHICLE_KEY + vehicleindex;
        PlayerPrefs.SetInt(tempKey, 1);
        PlayerPrefs.Save();
    }

}
