using UnityEngine;

/// <summary>
/// Round on-screen button: pressed while a touch that started inside its circle (centre
/// transform.position in pixels, origin bottom-left) is held. animHit[0] is the button and
/// animHit[1] the icon of the equipped item.
/// </summary>
public class JoystickButton : MonoBehaviour
{
    public float raio = 80;
    public GameObject[] animHit;

    bool pressionado;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && Vector2.Distance(Input.mousePosition, transform.position) < raio)
        {
            pressionado = true;
        }
        else if (!Input.GetKey(KeyCode.Mouse0))
        {
            pressionado = false;
        }
    }

    public bool keyPress()
    {
        return pressionado;
    }
}
