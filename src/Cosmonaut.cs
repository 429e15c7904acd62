/*
 * Controls one cosmonaut sprite: greeting animations keyed by "Hi_" plus a number, a launch toward
 * the goTo object, a spinning crash drift when isCrash is set, and Bingo when it is rescued.
 * Update drives flight and crash every frame from the public flags. Start reads the flight speed
 * from the shared settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cosmonaut : MonoBehaviour
{
    [SerializeField] private GameObject goTo;
    [SerializeField] private Animator m_animator;
    [SerializeField] private ParticleSystem particle;
    [SerializeField] private AudioClip startCosmoAudio;
    
    public bool isGo;
    public bool isCrash;

    public int position;

    public Vector3 savePosition;
    public Quaternion saveRotation;
    public bool isSaveCosmonaut;

    private Vector3 goToPosition;
    private float speedCosmonaut;

    List<int> rotate;
    private int randomRotate;
    private Vector3 randomPosition;

    void Start()
    {
        speedCosmonaut = SingletonSettings.Inst().settings.speedCosmonaut;
        // The spin steps exclude 0, so a crashed cosmonaut always turns, at 1 or 2 degrees per
        // frame in either direction.
        rotate = new List<int>() { -2, -1, 1, 2 };
        
        randomRotate = rotate[Random.Range(0,rotate.Count)];
        randomPosition = new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f));
    }

    public void SetAlphaCosmonaut()
    {
        Color32 color32 = GetComponent<SpriteRenderer>().color;
        GetComponent<SpriteRenderer>().color = new Color32(color32.r, color32.g, color32.b, 150);
    }

    void Update()
    {
        if (isCrash)
        {
            gameObject.transform.Rotate(0, 0, randomRotate);
            // Drifts toward a random point within ±10 on x and y at 2 units per second, with its
            // collider switched off.
            gameObject.transform.position = Vector3.MoveTowards(transform.position, randomPosition, Time.deltaTime * 2);
            gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
        }
        else
        {
            if (isGo)
            {
                // Translate works in local space, and goToPosition sets both direction and
                // magnitude: a goTo at local (0, 1) with speed 5 moves 5 units per second.
                transform.Translate(goToPosition * Time.deltaTime * speedCosmonaut);
            }
        }
    }

    public void PlayAnimation(int val)
    {
        Color32 color32 = GetComponent<SpriteRenderer>().color;
        GetComponent<SpriteRenderer>().color = new Color32(color32.r,color32.g,color32.b,255);
        m_animator.SetBool("Hi_" + val, true);
    }
    public void StopAnimation(int val)
    {
        
        m_animator.SetBool("Hi_" + val, false);
    }
    
    public void SavePos()
    {
        savePosition = gameObject.transform.localPosition;
        saveRotation = gameObject.transform.localRotation;
    }
    
    public void StartCosmonaut(int val)
    {
        if (GameLogicController.Inst().isTutor)
        {
            GameLogicController.Inst().TapTapFalse();
        }
        SoundsSource.Inst().audioSource.PlayOneShot(startCosmoAudio);
        StopAnimation(val);
        // Unparenting before launch stops the former parent's movement from carrying the cosmonaut
        // along.
        gameObject.transform.parent = null;
        goToPosition = goTo.transform.localPosition;
        isGo = true;
        particle.Play();
    }

    public void Bingo()
    {
        StopParticle();
        isSaveCosmonaut = true;
        gameObject.SetActive(false);
        GameLogicController.Inst().GetWin();
    }

    public void StopParticle()
    {
        particle.Stop();
    }
}
