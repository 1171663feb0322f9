/*
 * Closes a shop dialog. Outside the "leve" scene it only destroys the dialog. Inside it, it also
 * restores the gun state through ChangGun, clears both Mall purchase flags and resumes game time.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour {
    public bool BuyGun;
    public bool BuyCoin;
    private string PressName;
    private string NormalName;
	// Use this for initialization
    void Start()
    {
        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        PressName = NormalName + "_press";
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPress()
    {

        if (PressName != null)
        {
            this.GetComponentInChildren<UISprite>().spriteName = PressName;
        }
    }
    void OnClick()
    {
        if (NormalName != null)
        {
            this.GetComponentInChildren<UISprite>().spriteName = NormalName;
        }

        if (Application.loadedLevelName != "leve")
        {
            Destroy(this.transform.parent.gameObject);
            return;
        }
        // BuyGun and BuyCoin are independent switches; if both are set, OnChange runs before
        // ChangeDefaulGun.
        if (BuyGun)
        {
            ChangGun.OnChange(true);
        }
        if (BuyCoin)
        {
            ChangGun.ChangeDefaulGun();
        }
        // Resets the flags that BuyButton and BuyCoinButton set when clicked.
        LeveMall Mall = GameObject.Find("Mall").GetComponent<LeveMall>();
        Mall.IsBuyGun = false;
        Mall.IsBuyCoin = false;
        Time.timeScale = 1;
        Destroy(this.transform.parent.gameObject);

    }
}
