using UnityEngine;

/// <summary>
/// Joystick virtual da tela: o centro é transform.position (pixels, origem embaixo à esquerda) com
/// raio em pixels. Um toque que começa dentro dele e continua pressionado dá Horizontal e Vertical
/// (deslocamento / raio, comprimento no máximo 1) e leva o handle junto.
/// </summary>
public class Joystick : MonoBehaviour
{
    public float raio = 100;
    public GameObject handle;

    public float Horizontal { get; private set; }
    public float Vertical { get; private set; }

    bool pressionado;

    void Update()
    {
        Vector2 centro = transform.position;
        Vector2 toque = Input.mousePosition;
        if (Input.GetKeyDown(KeyCode.Mouse0) && Vector2.Distance(toque, centro) < raio)
        {
            pressionado = true;
        }
        if (pressionado && Input.GetKey(KeyCode.Mouse0))
        {
            Vector2 direcao = Vector2.ClampMagnitude((toque - centro) / raio, 1);
            Horizontal = direcao.x;
            Vertical = direcao.y;
            handle.transform.position = centro + direcao * raio;
        }
        else if (pressionado)
        {
            Disable();
        }
    }

    public void Disable()
    {
        pressionado = false;
        Horizontal = Vertical = 0;
        handle.transform.position = transform.position;
    }
}
