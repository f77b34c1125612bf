/*
 * Relays animation events to the CustomPlayer on eixo; Trail treats 1 as on.
 */
using UnityEngine;

public class EventAnimator : MonoBehaviour
{

    public GameObject eixo;

    public void StepSound(){
        eixo.GetComponent<CustomPlayer>().StepSound();
    }

    public void Trail(int status){
        eixo.GetComponent<CustomPlayer>().TrailStatus(status == 1);
    }

}
