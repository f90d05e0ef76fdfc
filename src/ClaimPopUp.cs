/*
 * Reads the ticket ID typed in the input field and, if it is not empty, passes it to UIManager to
 * be claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClaimPopUp : MonoBehaviour {

	public InputField ticketID;

	public void Claim(){
      string tickID = ticketID.text;
      if (tickID != string.Empty && tickID != null) {
      
         UIManager.Instance.ClaimTicket(tickID);
	  }
	}

}
