/*
 * Keeps the 3D or 2D visual depending on Configuration.Detain, destroying the other, and starts
 * with the weapon trail off.
 */
using UnityEngine;
public class Sprite2D3D : MonoBehaviour
{
    public GameObject Sprite2D;
    public GameObject Sprite3D;

    public MeleeWeaponTrail Trail;
    void Awake()
    {
        
        if (Configuration.Detain)
        {
            Destroy(Sprite2D);
        }
        else
        {
            Destroy(Sprite3D);
        }

        TrailStatus(false);
    }

    public void TrailStatus(bool newStatus)
    {
        if (Trail)
        {
            Trail.Emit = newStatus;
        }
    }
}
