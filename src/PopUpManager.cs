using UnityEngine;
using UnityEngine.UI;

// Shows the message popup and the quit popup
public class PopUpManager : MonoBehaviour {

	public GameObject popUp, quitPopUp;
	public Text popUpHeadingText, popUpMessageText;

	/// <summary>
	/// This sets no text. The heading and message keep whatever they already hold.
	/// </summary>
	public void DisplayPopUp () {
		popUp.SetActive(true);
	}

	public void displayApplicationQuitPopup () {
		quitPopUp.SetActive(true);
	}
}
