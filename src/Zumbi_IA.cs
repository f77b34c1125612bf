/*
 * Drives a melee monster through search, chase, wind-up and cooldown using a single countdown
 * timer. Without a target it searches every 0.25 s. In range it stops and triggers the attack
 * animation and sound, then applies damage through MonstroController after DelayAtack. It waits
 * DelayNewAtack before attacking again, and out of range it walks toward the target.
 */
using UnityEngine;

public class Zumbi_IA : MonoBehaviour
{

    Vector3 BaseSpawn;

    MonstroController MC;


    GameObject Alvo;

    public float CampoVisao;
    public float SpeedMove;

    [Header("Combate")]
    public float DelayAtack;
    public float DelayNewAtack;
    public float DistanceAtack;
    public float AnguloAtack;
    public int DanoAtack;

    [Header("Sons")]
    public AudioClip[] PreAtack;
    public AudioClip[] EndAtack;

    float delay;
    bool Atacando;

    private void Awake()
    {
        MC = GetComponent<MonstroController>();
        // The first search happens after one second.
        delay = 1;
    }


    void Update()
    {
        delay -= Time.deltaTime;


        if (Atacando)
        {
            if (delay < 0)
            {
                MC.AplicarAtack(DanoAtack, AnguloAtack, DistanceAtack);
                Atacando = false;
                // Random.Range(0,100) modulo the array length picks a clip; an empty array throws.
                AudioController.New(EndAtack[Random.Range(0, 100) % EndAtack.Length], transform.position);
                delay = DelayNewAtack;
            }
        }
        else
        {
            // A destroyed target object tests false here, so the monster returns to searching.
            if (Alvo)
            {
                if (Vector3.Distance(transform.position, Alvo.transform.position) < DistanceAtack)
                {
                    if (delay < 0)
                    {
                        Atacando = true;
                        delay = DelayAtack;
                        if (MC.anim) MC.anim.SetTrigger("StartAtack");
                        AudioController.New(PreAtack[Random.Range(0, 100) % PreAtack.Length], transform.position);
                    }
                    MC.Move(Vector3.zero, 0);
                    return;
                }
                else
                {
                    MC.Move((Alvo.transform.position - transform.position).normalized, SpeedMove);
                }
            }
            else
            {
                if (delay < 0)
                {
                    GameObject currentT = MC.findEnemy(CampoVisao);
                    if (currentT != null)
                    {
                        // The timer is left negative, so once in range the first attack starts at
                        // once.
                        Alvo = currentT;
                    }
                    else
                    {
                        delay = 0.25f;
                    }
                }
            }
        }
    }
}
