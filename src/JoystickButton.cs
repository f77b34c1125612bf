using UnityEngine;

/// <summary>
/// Botão virtual redondo: pressionado enquanto um toque que começou dentro do círculo
/// (centro transform.position em pixels, origem embaixo à esquerda) continua. animHit[0] é o
/// botão e animHit[1] o ícone do item equipado.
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
