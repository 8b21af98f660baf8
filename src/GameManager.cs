/*
 * Holds the car prefabs and the current race values in a singleton that persists across scene
 * loads, and loads the selected car index from DataManager at Start.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance = null;

    public GameObject[] allCars;
    public int selectedCar;
    public int currentLevel;
    public int currentLevelReward;
    public RGSK.Statistics playerStatistics;



    public static GameManager getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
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

    }

    void Start()
    {
        selectedCar = DataManager.getInstance.GetSelectedVehicle();
    }


    public GameObject GetSelectedVehicle()
    {
        // The index comes from the saved selection; a value outside allCars throws
        // IndexOutOfRangeException.
        return allCars[selectedCar];
    }

}
