/*
 * Enabling the panel opens its alert dialog; closing that dialog quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Galnevio;

public class NetworkErrorPanel : MonoBehaviour 
{
    public AlertDialog alertDialog;

	void Start()
	{
	}

	void OnEnable()
	{
		alertDialog.gameObject.SetActive(true);
		// Attached on enable and detached on disable, so repeated showings add no duplicate
		// handler.
		alertDialog.onClose += OnClose;
	}

	void OnDisable()
	{
		alertDialog.onClose -= OnClose;
	}

	public void OnClose()
	{
		Application.Quit();
	}
}
