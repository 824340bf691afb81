/*
 * Runs the vehicle carousel. The forklifts array holds one object per vehicle, and count marks the
 * one kept active. The next and previous handlers deactivate the current forklift, move count, and
 * activate the new one, while Update shows or hides the arrows so count stays between 0 and 4.
 * Confirming saves the choice, buying a locked vehicle with player cash if needed, and switches to
 * the level panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectVehicleManager : MonoBehaviour {

	public GameObject SelectVehicle, selectLevel,nextArrow, previousArrow;
	[HideInInspector]
	public int count;
	public GameObject[] forklifts;
	public Text vehiclePrice;

	// Initializarion
	void Start () {
		// count starts at 0, so the first forklift is shown on entry.
		forklifts[count].gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {

		// Same convention as levels: Locked 0, or a key never set, means unlocked; count 0 reads
		// "vehicle1Locked".
		if(PlayerPrefs.GetInt("vehicle"+(count+1)+"Locked")==0)
			vehiclePrice.text="";
			
		// Display arrows to select next forklift
		if(count==0)
		{
			previousArrow.gameObject.SetActive(false);
			nextArrow.gameObject.SetActive(true);
		}

		// Indices 1 to 3 show both arrows.
		if(count>0 && count<4)
		{
			nextArrow.gameObject.SetActive(true);
			previousArrow.gameObject.SetActive(true);	
		}

		// Index 4 is the last reachable one, because the next arrow is hidden here.
		if(count==4)
		{
			nextArrow.gameObject.SetActive(false);
			previousArrow.gameObject.SetActive(true);
		}
	}

	public void NextPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// The old forklift is hidden before count changes, so that only one stays active.
		forklifts[count].gameObject.SetActive(false);	
		count++;
		forklifts[count].gameObject.SetActive(true);
		
		// Always set here; Update clears it on the next frame if the vehicle is unlocked.
		vehiclePrice.text="PRICE: "+PlayerPrefs.GetInt("vehicle"+(count+1)+"Price");
	}

	public void PreviousPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		forklifts[count].gameObject.SetActive(false);	
		count--;
		forklifts[count].gameObject.SetActive(true);

		vehiclePrice.text="PRICE: "+PlayerPrefs.GetInt("vehicle"+(count+1)+"Price");
	}

	public void SelectVehicleBackPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
		// Loads scene 0 by build index.
		Application.LoadLevel(0);
	}

	public void SelectVehicleNextButtonPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		if(PlayerPrefs.GetInt("vehicle"+(count+1)+"Locked")==0)
		{
			// Saved zero-based; the forklift is then hidden so that only the level panel remains.
			PlayerPrefs.SetInt("vehicleSelected", count);
			PlayerPrefs.Save();
			forklifts[count].gameObject.SetActive(false);	
			SelectVehicle.gameObject.SetActive(false);
			selectLevel.gameObject.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("vehicle"+(count+1)+"Locked")==1)
		{
			// A price equal to the cash is enough; cash is deducted before the vehicle is marked
			// unlocked and selected.
			if(PlayerPrefs.GetInt("vehicle"+(count+1)+"Price")<=PlayerPrefs.GetInt("PlayerCash"))
			{
				GameObject.Find("GlobalGameObject").GetComponent<GlobalGameObject>().removeBucks(PlayerPrefs.GetInt("vehicle"+(count+1)+"Price"));
				PlayerPrefs.SetInt("vehicle"+(count+1)+"Locked",0);
				PlayerPrefs.SetInt("vehicleSelected", count);
				PlayerPrefs.Save();
				forklifts[count].gameObject.SetActive(false);
				SelectVehicle.gameObject.SetActive(false);
				selectLevel.gameObject.SetActive(true);
			}
			else
			{
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text="Sorry";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text ="You do not have enough bucks to unlock this vehicle";
			}
		}
	}
}
