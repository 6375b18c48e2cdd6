using UnityEngine;
public class TestTemp : MonoBehaviour {

    // Use this for initialization
    void Start () {

	}

    void Test() {
        
    }
    
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.D)) {
            ShowInsAds();
        }
    }

    #region BriveBex

    //Show insert ads
    public void ShowInsAds() {
        // Relies on the GadSDK singleton to show the interstitial ad.
        Singleton<GadSDK>.Instance.ShowInterstitialAD();
    }

    #endregion
}
