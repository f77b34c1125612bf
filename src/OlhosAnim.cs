/*
 * Animates eye objects: setTipe picks which eyes show and sets their colours, scale, height and
 * lid size, and Update runs a blink-and-glance cycle. Each stage waits out delay, then the z scale
 * piscada shrinks to 0, which advances the stage and reopens the lid. olho needs at least four
 * entries, since setTipe uses indices 0 to 3.
 */
using UnityEngine;

public class OlhosAnim : MonoBehaviour
{
    public GameObject[] olho;
    Vector3[] basePosOlho = new Vector3[4];
    Vector3 sizeBase = new Vector3(0.25f, 0, 0);
    float alturaOlho = 1;

    float delay;
    int stage;

    float piscada;
    bool motionOlho;

    int atualType;

    void Awake()
    {
        basePosOlho = new Vector3[olho.Length];

        delay = Random.Range(0, delay * 10) % delay;
    }

    void Start()
    {
        newStage(0, true);
    }

    public void setTipe(int type, int altura, Color32 cor)
    {
        // Type 0 hides every eye and other types show all, then some hide two; type 8 swaps the
        // colours so eyes 0 and 1 are white and eyes 2 and 3 get the given colour, whose alpha is
        // forced to 255.
        if (type == 0)
        {
            for (int i = 0; i < olho.Length; i++)
            {
                olho[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < olho.Length; i++)
            {
                olho[i].SetActive(true);
            }
        }

        Color32[] myColor = new Color32[]{
            new Color32(cor.r, cor.g, cor.b, 255),
            Color.white
        };


        olho[0].GetComponent<Renderer>().material.color = olho[1].GetComponent<Renderer>().material.color = myColor[type == 8 ? 1 : 0];
        olho[2].GetComponent<Renderer>().material.color = olho[3].GetComponent<Renderer>().material.color = myColor[type == 8 ? 0 : 1];

        if (type == 3)
        {
            olho[0].SetActive(false);
            olho[2].SetActive(false);
        }
        else if (type == 4)
        {
            olho[2].SetActive(false);
            olho[3].SetActive(false);
        }
        else if (type == 5)
        {
            olho[2].SetActive(false);
            olho[3].SetActive(false);
        }
        else if (type == 7)
        {
            olho[1].SetActive(false);
            olho[3].SetActive(false);
        }


        Transform t0 = olho[0].transform,
            t1 = olho[1].transform;
        t1.localScale = t0.localScale = new Vector3(
            type == 6 ? 1f : 0.5f,
            1.1f,
            type == 8 ? 0.3f : 1.1f);

        // alturaOlho is the open z scale, and Update also multiplies the blink speed by it, so
        // open and close take the same time for every type.
        alturaOlho = type == 8
        ? 3
        : type == 2
        ? 2
        : 1;

        // Each altura step moves the eyes 0.1 back, e.g. type 1 with altura 2 gives z = 0.35 - 0.2
        // = 0.15.
        transform.localPosition = new Vector3(0, 0.355f, (type == 2 ? 0.4f : 0.35f) - (altura * 0.1f));

        atualType = type;

        motionOlho = atualType != 4 && atualType != 6;

        newStage(stage, true);
    }

    void newStage(int tempNewStage, bool force = false)
    {
        // Stages cycle 0, 1, 2; stage 0 holds 5 seconds, the others 0.75. With motion, eyes 0 and
        // 1 sit at -0.25 and 0.25 in stage 0, both at 0.25 in stage 1, both at -0.25 in stage 2.
        stage = tempNewStage % 3;
        delay = stage == 0
        ? 5f
        : 0.75f;

        if (atualType == 6)
        {
            basePosOlho[0] = Vector3.zero;
            basePosOlho[1] = Vector3.zero;
        }
        else if (motionOlho)
        {
            basePosOlho[0] = new Vector3(
            stage == 1
            ? sizeBase.x
            : -sizeBase.x, sizeBase.y, sizeBase.z);
            basePosOlho[1] = new Vector3(
            stage == 2
            ? -sizeBase.x
            : sizeBase.x, sizeBase.y, sizeBase.z);
        }
        else
        {
            basePosOlho[0] = new Vector3(
            -sizeBase.x, sizeBase.y, sizeBase.z);
            basePosOlho[1] = new Vector3(
            sizeBase.x, sizeBase.y, sizeBase.z);
        }

        // force snaps the first two eyes into place and sets piscada to 1; otherwise piscada
        // starts at 0 and Update reopens it.
        if (force)
        {
            for (int i = 0; i < 2; i++)
            {
                olho[i].transform.localPosition = basePosOlho[i];
            }
            piscada = 1;
        }
        else
        {
            piscada = 0;
        }

        transform.localScale = new Vector3(1, 1, piscada);
    }

    void Update()
    {
        float timeUpdate = Time.deltaTime;

        delay -= timeUpdate;

        // Tenfold deltaTime is the step for both blink and eye motion: at 60 fps about 0.17 per
        // frame, so a lid of height 1 opens in about 6 frames.
        timeUpdate *= 10;

        piscada = Mathf.MoveTowards(
            piscada,
            delay < 0
            ? 0
            : alturaOlho,
            timeUpdate * alturaOlho);

        if (piscada == 0)
        {
            newStage(stage + 1, false);
        }

        for (int i = 0; i < 2; i++)
        {
            olho[i].transform.localPosition = Vector3.MoveTowards(
            olho[i].transform.localPosition,
            basePosOlho[i],
            timeUpdate);
        }

        transform.localScale = new Vector3(1, 1, piscada);
    }
}
