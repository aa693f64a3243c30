/*
 * Slides the store panel in on start, hides or destroys it on back, and forwards currency pack
 * purchases to IntegrationManager by product string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour {

	public TweenPosition tweenPos;
	public Text[] goldPrices;
	public int[] PriceVales = {3,5,7};

	// Use this for initialization
	void Start () 
	{
		tweenPos.enabled = true;
		// Resetting first makes the slide-in play from its start position.
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();
		SetServerValues ();
	}

	void SetServerValues()
	{
		print ("server values");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void BackBtnClicked()
	{
		// In the MainMenu scene the panel is destroyed; elsewhere it is only hidden, so it can be
		// shown again.
		if (SceneManager.GetActiveScene ().name == "MainMenu")
			Destroy (gameObject);
		else
			gameObject.SetActive (false);
		
	}

	public void Back_BtnClicked()
	{
		gameObject.SetActive (false);
	}

	public void CurrencyPack(string val)
	{
		IntegrationManager.Instance.Purchase_Consumable (val);
	}
}
