/*
 * Shows the lose popup when a cosmonaut leaves this trigger. Nothing happens if the game is
 * stopped, the cosmonaut is marked saved, or the popup is already showing. The cosmonaut's
 * particles stop first.
 */
using UnityEngine;

public class TriggerGameOver : MonoBehaviour
{
    
     void OnTriggerExit2D(Collider2D col)
    {
        if(GameLogicController.Inst().isStopGame)
        {
            return;
        }
        if (col.gameObject.layer == (int)GameLayer.Cosmonaut)
        {
            if (col.gameObject.GetComponent<Cosmonaut>().isSaveCosmonaut)
            {
                return;
            }
            col.gameObject.GetComponent<Cosmonaut>().StopParticle();
            PopupManager popup = PopupManager.Inst();
            if (!popup.activeSelfPopupLose())
            {
                popup.showPopupLose(GameLogicController.Inst().lvl);
            }
        }
    }


}
