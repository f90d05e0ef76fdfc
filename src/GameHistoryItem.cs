/*
 * Enables or disables the claim and cancel buttons on the info panel for a clicked history row,
 * which is identified by its GameObject name as a ticket id.
 */
using Galnevio;
using UnityEngine;
using UnityEngine.UI;

public class GameHistoryItem : MonoBehaviour {
    public void selectButton()
    {
        // The row's GameObject name is the ticket id; int.Parse below throws if the name is not
        // numeric.
        string ticketId = transform.name;
        InfoPanel.instance.selectedTicket = ticketId;
        if (ticketId != string.Empty && ticketId != null)
        {
            GameController gc = GameController.Instance;
            foreach (GameHistory item in gc.gameHistory)
            {
                if (item.ticketId == int.Parse(ticketId))
                {
                    // A ticket with no lucky number that is not cancelled can still be cancelled.
                    // Every other ticket gets both buttons disabled here.
                    if (item.luckyNo == string.Empty && !item.cancelled)
                    {
                        InfoPanel.instance.claimButtonGH.interactable = false;
                        InfoPanel.instance.cancelButtonGH.interactable = true;
                    }
                    else
                    {
                        InfoPanel.instance.claimButtonGH.interactable = false;
                        InfoPanel.instance.cancelButtonGH.interactable = false;
                    }

                    // This check runs after the first one and overrides it, so an unclaimed,
                    // uncancelled win always ends with claim enabled and cancel disabled.
                    if (item.winChips > 0 && item.claimed == false && item.cancelled == false)
                    {
                        InfoPanel.instance.claimButtonGH.interactable = true;
                        InfoPanel.instance.cancelButtonGH.interactable = false;

                    }
                    else if (item.winChips > 0 && item.claimed == true && item.cancelled == false)
                    {
                        InfoPanel.instance.claimButtonGH.interactable = false;
                        InfoPanel.instance.cancelButtonGH.interactable = false;
                    }
                }

            }
        }
    }
}
