using EasyMobile;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioSource tapSFX;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake() {
        

        // The flag is not saved, so each app launch shows the cross-promo once, then game-over
        // interstitials on later loads.
        if (AdsManager.getInstance.isFirstCrossPromo) {
            AdsManager.getInstance.isFirstCrossPromo = false;
            AdsManager.getInstance.ShowCrosspromotionalInterstitial();
        } else {
            AdsManager.getInstance.ShowGameOverInterstitial();
        }
        
    }

    public void PlayTap()
    {
        tapSFX.Play();
    }
}
