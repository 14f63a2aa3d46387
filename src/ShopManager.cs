/*
 * Runs the shop screen and its single ad-removal purchase. Start sets up the in-app manager with
 * Base64Key and registers OnPurchaseSuccess. If the product is already owned, Start turns ads off
 * and shows the button as bought, and OnPurchaseSuccess repeats that when a purchase completes.
 * Opening slides ShopScreen to the origin over a dark backdrop. Closing slides it up to y 10 and
 * hides the backdrop after 0.4 seconds, and Escape closes the screen while it is open.
 */
using UnityEngine;
using System.Collections;
using AIS;
using AIS.Ads;

public class ShopManager : MonoBehaviour {

	public Transform ShopScreen;
	private bool _isOpenShopScreen;
	public AISAnimationCurve curve;
	public string Base64Key = "YOUR_BASE64_PUBLIC_KEY";
	public GameObject PurchaseButton;
	public GameObject PurchseButtonRender;
	public TextMesh PriceText;
	public TextMesh PurchasedText;

	public GameObject BlackBGTransparent;
	public GameObject moreBtn;

	// Use this for initialization
	void Start () 
	{
		AISExitPopupInteraction.HomeViewStarted();

		AISInAppManager.Instance.Init(Base64Key);
		AISInAppManager.Instance.onProductPurchasedSuccessfully=OnPurchaseSuccess;
		AISExitPopupInteraction.HomeViewStarted();
		MoreButtonManager.instance.SetMoreButton(moreBtn.GetComponent<Renderer>());

		// Bought state: the collider is off so the button can't be pressed again, the price is
		// hidden, the purchased label is shown and the button material is at half alpha.
		if(AISInAppManager.Instance.IsBought("com.eltetix.kidsheadsoccer.ads"))
		{
			Debug.Log("Call");
			AISAdmanager.Instance.ShowAds(false);
			AIS.Ads.AISAdmanager.Instance.SetAdIsRemoved();
			
			PurchaseButton.GetComponent<BoxCollider>().enabled=false;
			PriceText.GetComponent<MeshRenderer>().enabled=false;
			PurchasedText.GetComponent<MeshRenderer>().enabled=true;
			// Color is a struct, so the changed copy must be assigned back to the material for the
			// alpha to take effect.
			Color PBRColor=PurchseButtonRender.GetComponent<Renderer>().material.color;
			PBRColor.a=0.5f;
			PurchseButtonRender.GetComponent<Renderer>().material.color=PBRColor;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape)  && _isOpenShopScreen)
		{
			Debug.Log("SSSSSSSSSSSS");
			Action_CloseShopScreen();
		}
	}
	private void OnPurchaseSuccess(string _inappID)
	{
		if(_inappID=="com.eltetix.kidsheadsoccer.ads")
		{
			AISAdmanager.Instance.ShowAds(false);
			AIS.Ads.AISAdmanager.Instance.SetAdIsRemoved();
			
			PurchaseButton.GetComponent<BoxCollider>().enabled=false;
			PriceText.GetComponent<MeshRenderer>().enabled=false;
			PurchasedText.GetComponent<MeshRenderer>().enabled=true;
			Color PBRColor=PurchseButtonRender.GetComponent<Renderer>().material.color;
			PBRColor.a=0.5f;
			PurchseButtonRender.GetComponent<Renderer>().material.color=PBRColor;
		}
	}
	
	// ----- Shop Screen Actions -----
	public void Action_OpenShopScreen()
	{
		AISExitPopupInteraction.HomeViewEnded();
		SoundManager._Instance.ButtonClickSound();
		BlackBGTransparent.SetActive(true);
		Animation2D.DoAnimate(ShopScreen,new Vector3(0,0,0),Animation2D.AnimationMode.LocalPosition,false,0,curve,
		                      0.4f,new Vector3(1,1,1));

		// Update reads this so that Escape closes the screen only while it is open.
		_isOpenShopScreen = true;
	}
	public void Action_CloseShopScreen()
	{
		SoundManager._Instance.ButtonClickSound();
		Animation2D.DoAnimate(ShopScreen,new Vector3(0,10,0),Animation2D.AnimationMode.LocalPosition,false,0,curve,
		                      0.1f,new Vector3(1,1,1));
		StartCoroutine(CloseBlackBG());
		_isOpenShopScreen = false;
		AISExitPopupInteraction.HomeViewStarted();

	}
	/// <summary>
	/// Unlike Action_CloseShopScreen, this plays no click sound and slides over 0.4 seconds instead
	/// of 0.1.
	/// </summary>
	public void Action_Back()
	{
		Debug.Log("Action back called");
		AISExitPopupInteraction.HomeViewStarted();

		Animation2D.DoAnimate(ShopScreen,new Vector3(0,10,0),Animation2D.AnimationMode.LocalPosition,false,0,curve,
		                      0.4f,new Vector3(1,1,1));
		StartCoroutine(CloseBlackBG());

		_isOpenShopScreen = false;
	}
	IEnumerator CloseBlackBG()
	{
		// The wait uses scaled time, so it does not finish while timeScale is 0.
		yield return new WaitForSeconds(0.4f);
		BlackBGTransparent.SetActive(false);
	}

	//Button Purchase
	public void Action_PurchaseButton()
	{
		Debug.Log("Purchase");
		SoundManager._Instance.ButtonClickSound();
		AISInAppManager.Instance.PurchaseProduct("com.eltetix.kidsheadsoccer.ads",1);
	}
	//Restore
	public void Action_Restore()
	{
		Debug.Log("Trying to Restore");
		SoundManager._Instance.ButtonClickSound();
		AISInAppManager.Instance.PurchaseProduct("com.eltetix.kidsheadsoccer.ads",1);
	}
}
