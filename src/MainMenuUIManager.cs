/*
 * Drives the menu screens in order (main menu, vehicle selection, level selection, control
 * selection) and then loads a scene with the choices saved in PlayerPrefs. The level and control
 * carousels keep their position in levelCount and controlsCount. The arrow handlers change these
 * counters, and Update polls them every frame to show or hide the arrows, which keeps each counter
 * inside its range. Level lock state, price and time come from PlayerPrefs keys built from the
 * 1-based level number, and unlocking a level spends player cash through GlobalGameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIManager : MonoBehaviour {

	public GameObject MainMenu, SelectVehicle, SelectLevel, SelectControl,cashContainer;
	public Image levelImage; 
	public Sprite[] levelSprites;
	/// <summary>
	/// Zero-based index into levelSprites; keys and the LEVEL label use levelCount+1, so index 0
	/// reads keys such as "level1Time" and "level1Locked".
	/// </summary>
	int levelCount;
	public GameObject levelNextArrow, levelPreviousArrow;
	public Text levelNumber, levelTime;


	public Image controlsImage; 
	public Sprite[] controlsSprites;
	/// <summary>
	/// Zero-based index into controlsSprites, kept between 0 and 2 by the arrow visibility in
	/// Update and saved unchanged when controls are confirmed.
	/// </summary>
	int controlsCount;
	public GameObject controlsNextArrow, controlsPreviousArrow;
	public Text playerCash, levelPrice;

	// Initialization
	void Start () {
		MainMenu.gameObject.SetActive(true);
		// With levelCount still 0 this reads "level1Time"; PlayerPrefs returns 0 if that key was
		// never set.
		levelTime.text="TIME: "+PlayerPrefs.GetFloat("level"+(levelCount+1)+"Time")+" seconds";

	}
	
	// Update is called once per frame
	// Executes every time before a frame is rendered
	void Update () {		
		// Refreshed every frame, so cash spent by the unlock handlers shows up without an explicit
		// refresh.
		playerCash.text=""+PlayerPrefs.GetInt("PlayerCash");

		// Exit from the game, even before it starts
		if (MainMenu.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().displayApplicationQuitPopup();

		// A Locked value of 0 counts as unlocked and clears the price; a key that was never set
		// also reads as 0.
		if(PlayerPrefs.GetInt("level"+(levelCount+1)+"Locked")==0)
			levelPrice.text="";

		// The first level shows only the next arrow and hides the price label entirely.
		if(levelCount==0)
		{
			levelPreviousArrow.gameObject.SetActive(false);
			levelNextArrow.gameObject.SetActive(true);
			levelPrice.gameObject.SetActive(false);
		}

		// Middle indices 1 to 13 show both arrows and the price label.
		if(levelCount>0 && levelCount<14)
		{
			levelPreviousArrow.gameObject.SetActive(true);
			levelNextArrow.gameObject.SetActive(true);
			levelPrice.gameObject.SetActive(true);
		}
		// Index 14 is the last one reachable, because the next arrow is hidden here; the price
		// label keeps the visibility set while index 13 was shown.
		if(levelCount==14)
		{
			levelPreviousArrow.gameObject.SetActive(true);
			levelNextArrow.gameObject.SetActive(false);
		}

		// The controls carousel follows the same pattern with three entries, indices 0 to 2.
		if(controlsCount==0)
		{
			controlsPreviousArrow.gameObject.SetActive(false);
			controlsNextArrow.gameObject.SetActive(true);
		}

		if(controlsCount>0 && controlsCount<2)
		{
			controlsPreviousArrow.gameObject.SetActive(true);
			controlsNextArrow.gameObject.SetActive(true);	
		}
		
		if(controlsCount==2)
		{
			controlsPreviousArrow.gameObject.SetActive(true);
			controlsNextArrow.gameObject.SetActive(false);
		}
	}

	public void PlayButtonPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
		MainMenu.gameObject.SetActive(false);
		SelectVehicle.gameObject.SetActive(true);
		// The cash display is shown together with vehicle selection.
		cashContainer.SetActive(true);
		
		// To enable next button to select next forklift
		GetComponent<SelectVehicleManager>().enabled=true;
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	public void storeClicked()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// Loads scene 5 by build index, leaving this menu.
		Application.LoadLevel(5);		
	}

	public void MoreGamesPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showMoreApps();
	}

	public void FeedbackPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showRateUs();
	}

	public void AppOfTheDayPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// A video ad is shown if any of the three availability checks succeeds; otherwise an
		// interstitial is shown with a popup, whose texts are set after DisplayPopUp is called.
		if(GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>()._isChartboostHasRewardedVideo() ||
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().isLeadboltVideoAvailable() ||
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().isUnityAdsVideoAvailable())
			GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showVideoAd();
		else
		{
			GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text="Sorry";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text="No Game Available. Please try again later!";
		}
	}
		
	public void SelectLevelNextArrowPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// Increments before indexing, so the sprite and every key refer to the new level; going
		// from 0 to 1 shows levelSprites[1] and "LEVEL: 2" and reads "level2Time" and
		// "level2Price".
		levelCount++;
		levelImage.sprite=levelSprites[levelCount];
		levelNumber.text="LEVEL: "+(levelCount+1);
		levelTime.text="TIME: "+PlayerPrefs.GetFloat("level"+(levelCount+1)+"Time")+" seconds";

		// Always written here; Update clears it on the next frame if this level is already
		// unlocked.
		levelPrice.text="PRICE: "+PlayerPrefs.GetInt("level"+(levelCount+1)+"Price");
	}

	public void SelectLevelPreviousArrowPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// Mirror of the next-arrow handler, decrementing before the sprite and keys are read.
		levelCount--;
		levelImage.sprite=levelSprites[levelCount];
		levelNumber.text="LEVEL: "+(levelCount+1);
		levelTime.text="TIME: "+PlayerPrefs.GetFloat("level"+(levelCount+1)+"Time")+" seconds";

		levelPrice.text="PRICE: "+PlayerPrefs.GetInt("level"+(levelCount+1)+"Price");
	}

	public void SelectLevelBackPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		SelectLevel.gameObject.SetActive(false);
		SelectVehicle.gameObject.SetActive(true);
		// Resets the vehicle carousel to the first forklift and reactivates it, because confirming
		// a vehicle deactivated the one on show.
		GetComponent<SelectVehicleManager>().count=0;
		GetComponent<SelectVehicleManager>().forklifts[GetComponent<SelectVehicleManager>().count].SetActive(true);
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	public void SelectLevelNextButtonPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// An unlocked level is selected at once; a locked one is bought if the player can afford
		// it, otherwise a popup is shown. A Locked value other than 0 or 1 does nothing beyond the
		// sound.
		if(PlayerPrefs.GetInt("level"+(levelCount+1)+"Locked")==0)
		{
			// Saved 1-based, unlike vehicleSelected and controlsSelected, which hold zero-based
			// indices.
			PlayerPrefs.SetInt("levelSelected",levelCount+1);
			PlayerPrefs.Save();
			SelectLevel.gameObject.SetActive(false);
			SelectControl.gameObject.SetActive(true);
			GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showVideoAd();
		}
		else if(PlayerPrefs.GetInt("level"+(levelCount+1)+"Locked")==1)
		{
			if(PlayerPrefs.GetInt("level"+(levelCount+1)+"Price")<=PlayerPrefs.GetInt("PlayerCash"))
			{
				// Cash is deducted before the level is marked unlocked and selected; a price equal
				// to the cash, such as 500 against 500, is enough.
				GameObject.Find("GlobalGameObject").GetComponent<GlobalGameObject>().removeBucks(PlayerPrefs.GetInt("level"+(levelCount+1)+"Price"));
				PlayerPrefs.SetInt("level"+(levelCount+1)+"Locked",0);
				PlayerPrefs.SetInt("levelSelected",levelCount+1);
				PlayerPrefs.Save();
				SelectLevel.gameObject.SetActive(false);
				SelectControl.gameObject.SetActive(true);
				GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showVideoAd();
			}
			else
			{
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text="Sorry";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text ="You do not have enough bucks to unlock this level";
			}
		}
	}

	public void SelectControlsNextArrowPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		controlsCount++;
		controlsImage.sprite=controlsSprites[controlsCount];
	}

	public void SelectControlsPreviousArrowPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		controlsCount--;
		controlsImage.sprite=controlsSprites[controlsCount];
	}

	public void SelectControlsNextButtonPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// Stores the zero-based index, then loads scene 1 by build index.
		PlayerPrefs.SetInt("controlsSelected",controlsCount);
		PlayerPrefs.Save();
		Application.LoadLevel(1);
	}

	public void SelectControlsBackPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		SelectControl.gameObject.SetActive(false);
		SelectLevel.gameObject.SetActive(true);
		// Going back resets the level carousel to index 0 and clears the price, matching the
		// first-level state that Update expects.
		levelCount=0;
			levelImage.sprite=levelSprites[levelCount];
		levelNumber.text="LEVEL: "+(levelCount+1);
		levelTime.text="TIME: "+PlayerPrefs.GetFloat("level"+(levelCount+1)+"Time")+" seconds";
		levelPrice.text="";
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showVideoAd();
	}
}
