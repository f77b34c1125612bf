using UnityEngine;

/// <summary>
/// On-screen joystick. Its centre is transform.position (pixels, origin bottom-left) and raio its
/// radius in pixels. A touch that starts inside it and is held gives Horizontal and Vertical
/// (offset / raio, length at most 1) and moves the handle with it.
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
