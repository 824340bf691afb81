// Stand-in for the cross-promotion service: it shows and hides its icon
using UnityEngine;

public class CrossPromotion : MonoBehaviour {

	public GameObject icon;

	public void showCPIcon () { icon.SetActive(true); }
	public void hideCPIcon () { icon.SetActive(false); }
}
