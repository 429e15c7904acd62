using System.Linq;
using UnityEngine;

/// <summary>
/// One module of the rocket train. The head flies along x; every other module follows its target
/// at its own speed, so the gaps stay and a speed of 0 stops it.
/// </summary>
public class Rocket : MonoBehaviour
{
    public bool isHead;
    public GameObject target;
    public float speedRocket;
    float lastX;

    void Start()
    {
        speedRocket = GameLogicController.Inst().currentLevel.speedRocket;
        lastX = transform.position.x;
    }

    void Update()
    {
        if (isHead)
        {
            // A flipped head comes from the right, so it flies leftwards.
            float direction = GetComponent<SpriteRenderer>().flipX ? -1 : 1;
            transform.position += new Vector3(direction * speedRocket * Time.deltaTime, 0);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speedRocket * Time.deltaTime);
        }

        // In the tutorial the first carrier module stops the train once it crosses the planet.
        GameLogicController logic = GameLogicController.Inst();
        float earthX = logic.transform.position.x;
        if (logic.isTutor && logic.listRocketModul.IndexOf(gameObject) == 1 && (lastX < earthX) != (transform.position.x < earthX))
        {
            logic.TutorStopRocket();
        }
        lastX = transform.position.x;
    }

    /// <summary>
    /// A flying cosmonaut crashes into the head and is saved by any other module.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        Cosmonaut cosmonaut = col.GetComponent<Cosmonaut>();
        if (col.gameObject.layer != (int)GameLayer.Cosmonaut || !cosmonaut.isGo || cosmonaut.isCrash)
        {
            return;
        }
        if (isHead)
        {
            cosmonaut.isCrash = true;
        }
        else
        {
            cosmonaut.Bingo();
        }
    }

    /// <summary>
    /// The tail leaving the play area ends the round: the next level after a victory, else the
    /// lose popup.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        GameLogicController logic = GameLogicController.Inst();
        if (col.GetComponent<TriggerGameOver>() == null || logic.listRocketModul.LastOrDefault() != gameObject)
        {
            return;
        }
        if (logic.isVictory)
        {
            logic.Nextlvl();
        }
        else if (!PopupManager.Inst().activeSelfPopupLose())
        {
            PopupManager.Inst().showPopupLose(logic.lvl);
        }
    }
}
