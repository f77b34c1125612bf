/*
 * Turns the on-screen joystick, two virtual buttons and a few keys into PlayerController calls.
 * Movement is sent every frame, while the attack and bow buttons are forwarded only when their
 * pressed state changes. Static members reach the single instance stored in Awake. Show hides the
 * controls and disables this component so Update stops, and destroying it also destroys the
 * joystick's parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    public PlayerController PC;

    public Joystick virtualJoystick;
    public JoystickButton virtualButtonAtack;
    public JoystickButton virtualButtonArco;

    public static bool controllerType;
    static InputController thisComponent;

    void Awake()
    {
        thisComponent = this;
    }

    void Start()
    {
        // True on every platform except Android.
        controllerType = (Application.platform != RuntimePlatform.Android);
    }

    bool ArcoPress,ArmaPress=false;
    void Update()
    {
        PC.Move(new Vector2(virtualJoystick.Horizontal, virtualJoystick.Vertical));

        if (Input.GetKeyDown(KeyCode.Alpha1)){
            PC.ArtefatoActive(0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2)){
            PC.ArtefatoActive(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3)){
            PC.ArtefatoActive(2);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            PC.PoteActive();
        }

        // Attack is checked before the bow, so pressing both in one frame starts both. While the
        // bow is held the stored attack state stays false, but it still differs from the button,
        // so AtackPress(false) is sent every frame. Releasing the bow then turns a held attack on.
        if(virtualButtonAtack.keyPress() != ArmaPress)
        {
            ArmaPress= virtualButtonAtack.keyPress() && !ArcoPress;
            PC.AtackPress(ArmaPress);
        }

        if (virtualButtonArco.keyPress() != ArcoPress)
        {
            ArcoPress = virtualButtonArco.keyPress();
            PC.BowPress(ArcoPress);
        }
    }
    



    public static void UpdateIcons(Sprite iconArma, Sprite iconArco)
    {
        thisComponent.virtualButtonAtack.animHit[1].GetComponent<Image>().sprite = iconArma;
        // A null icon hides the image instead of showing an empty sprite.
        thisComponent.virtualButtonAtack.animHit[1].GetComponent<Image>().enabled = iconArma != null;
        thisComponent.virtualButtonArco.animHit[1].GetComponent<Image>().sprite = iconArco;
        thisComponent.virtualButtonArco.animHit[1].GetComponent<Image>().enabled = iconArco != null;
    }


    public void Show(bool newStatus)
    {
        // Zeroes the walk animation even when the status does not change.
        PC.Anim.SetFloat("Velocidade", 0);
        if (enabled == newStatus)
        {
            return;
        }
        enabled = newStatus;
        virtualButtonAtack.animHit[0].GetComponent<Image>().enabled = newStatus;
        virtualButtonAtack.animHit[1].GetComponent<Image>().enabled = newStatus;
        virtualButtonArco.animHit[0].GetComponent<Image>().enabled = newStatus;
        virtualButtonArco.animHit[1].GetComponent<Image>().enabled = newStatus;
        if (!newStatus)
        {
            virtualJoystick.Disable();
        }
        virtualJoystick.GetComponent<Image>().enabled = newStatus;
        virtualJoystick.handle.GetComponent<Image>().enabled = newStatus;
    }

    private void OnDestroy()
    {
        Destroy(virtualJoystick.transform.parent.gameObject);
    }
}
