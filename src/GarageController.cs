/*
 * Runs the garage screen, where the player pages through the cars in allCars, sees each car's
 * stats and buys or selects it with coins held by DataManager. Start restores the saved selection
 * and draws it, and the next and previous buttons move currentVehicle and redraw after a short
 * delay. UpdateCar is the one redraw path: it shows only the current car's model, fills the
 * labels, sets the action button text and then refreshes the arrows and coin total. While enabled,
 * a finished rewarded video adds coins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// The next/previous arrows, OnClickBuy and the watch-video button are expected to be wired to the
/// public methods.
/// </summary>
public class GarageController : MonoBehaviour
{
    public GameObject garage,map;
    public Text topSpeed, acceleration, price, actionBtnTxt, totalCoinsTxt;
    public GameObject nextBtn, previousBtn;
    /// <summary>
    /// Index into allCars and the vehicle index passed to DataManager, kept between 0 and
    /// allCars.Length - 1 by the arrow methods.
    /// </summary>
    int currentVehicle = 0;
    public Car[] allCars;

    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable means only an enabled garage reacts to ad
        // results.
        AdsManager.OnCompleteRewardVideo += OnCompleteRewardedVideoAd;
        AdsManager.OnFailedRewardedVideo += OnCancelRewardedVideoAd;
    }

    private void OnDisable()
    {
        AdsManager.OnCompleteRewardVideo -= OnCompleteRewardedVideoAd;
        AdsManager.OnFailedRewardedVideo -= OnCancelRewardedVideoAd;
    }
    // Use this for initialization
    void Start ()
    {
        currentVehicle = DataManager.getInstance.GetSelectedVehicle();
        UpdateCar();
        totalCoinsTxt.text = "$" + DataManager.getInstance.GetTotalCoins();
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    
    /// <summary>
    /// Each arrow shows only when there is a car in that direction; with 3 cars and currentVehicle
    /// 2, previous shows and next hides.
    /// </summary>
    void UpdateButtons()
    {
        if (currentVehicle > 0)
        {
            previousBtn.SetActive(true);
        }
        else
        {
            previousBtn.SetActive(false);
        }

        if (currentVehicle < (allCars.Length - 1))
        {
            nextBtn.SetActive(true);
        }
        else
        {
            nextBtn.SetActive(false);
        }
        totalCoinsTxt.text = "$" + DataManager.getInstance.GetTotalCoins();
    }

    /// <summary>
    /// Every model is hidden first so that only allCars[currentVehicle] stays visible.
    /// </summary>
    public void UpdateCar()
    {
        for (int i = 0; i < allCars.Length; i++)
        {
            allCars[i].car.SetActive(false);
        }
        topSpeed.text = "Top Speed : " + allCars[currentVehicle].topSpeed;
        acceleration.text = "Acceleration : " + allCars[currentVehicle].acceleration;
        price.text = "Price : " + allCars[currentVehicle].price;


        allCars[currentVehicle].car.SetActive(true);

        // An owned car shows "Purchased" instead of its price; the button reads "Selected" if it
        // is the saved choice, otherwise "Select"; an unowned car reads "Buy".
        if (DataManager.getInstance.IsVehiclePurchased(currentVehicle))
        {
            price.text = "Price : Purchased";
            if (DataManager.getInstance.GetSelectedVehicle() == currentVehicle)
            {
                actionBtnTxt.text = "Selected";
            }
            else
            {
                actionBtnTxt.text = "Select";
            }
        }
        else
        {
            actionBtnTxt.text = "Buy";
        }

        UpdateButtons();
    }

    /// <summary>
    /// The index stops at the last car, but the redraw is still scheduled, 0.167 seconds later.
    /// </summary>
    public void ShowNextCar()
    {
        if (currentVehicle < (allCars.Length-1)){
            currentVehicle++;
        }
        Invoke("UpdateCar",0.167f);
    }

    public void ShowPreviousCar()
    {
        if (currentVehicle > 0) {
            currentVehicle--;
        }
        Invoke("UpdateCar", 0.167f);
    }

    /// <summary>
    /// One button does both jobs: owned cars become the selection in both GameManager and
    /// DataManager.
    /// </summary>
    public void OnClickBuy()
    {
        if (DataManager.getInstance.IsVehiclePurchased(currentVehicle))
        {
            GameManager.getInstance.selectedCar = currentVehicle;
            DataManager.getInstance.SetSelectedVehicle(currentVehicle);
            UpdateCar();
        }
        else
        {
            // With too few coins nothing happens; a bought car is not selected, so the button then
            // reads "Select".
            if (DataManager.getInstance.GetTotalCoins() >= allCars[currentVehicle].price)
            {
                DataManager.getInstance.DeductCoins(allCars[currentVehicle].price);
                DataManager.getInstance.SetPurchasedVehicle(currentVehicle);
                UpdateCar();
            }
        }
    }

    public void OnClickBack()
    {
        Invoke("GoBack",0.167f);
    }
    void GoBack()
    {
        garage.SetActive(false);
        map.SetActive(true);
    }

    void OnCompleteRewardedVideoAd()
    {
        // Each completed rewarded video adds 1000 coins, and the label is refreshed at once.
        DataManager.getInstance.AddCoins(1000);
        totalCoinsTxt.text = "$" + DataManager.getInstance.GetTotalCoins();
    }

    void OnCancelRewardedVideoAd()
    {
        
    }
    public void OnClickWatchVideo()
    {
        AdsManager.getInstance.ShowRewardedVideo();
    }
}

/// <summary>
/// Serializable so each car's stats and scene model can be set in the inspector.
/// </summary>
[System.Serializable]
public class Car
{
    public int topSpeed, acceleration, price;
    public GameObject car;
}
