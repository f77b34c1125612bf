/*
 * Shows short-lived floating text. The scene copy holding the prefab only stores the prefab, the
 * camera rotation and a font size based on screen height, then removes itself. New spawns clones
 * facing the camera, and each clone drifts and shrinks for one second before being destroyed.
 */
using UnityEngine;
using TMPro;
public class PopUpText : MonoBehaviour
{
    float speed = 2f;
    public GameObject PopUpTextPrefab;
    static float sizeFont = 5;

    
    static GameObject newPrefabInspector;
    static Quaternion directionCam;
    float delayAnim;

    public TextMeshPro PUT;

    private void Awake()
    {
        if (PopUpTextPrefab)
        {
            newPrefabInspector = PopUpTextPrefab;
            directionCam = Camera.main.transform.rotation;
            // Integer division: a 1080-pixel screen gives size 10.
            sizeFont = Screen.height/100;
            Destroy(this);

        }
        else
        {
            enabled = true;
        }
    }
    private void Update()
    {
        if (delayAnim > 0)
        {
            float t = Time.deltaTime;
            delayAnim -= t;
            transform.position -= (transform.right+Vector3.up*0.1f) * speed * t;
            // Stays at full size until half a second remains, then shrinks linearly to zero.
            PUT.fontSize = Mathf.Clamp(delayAnim*2, 0, 1) * sizeFont;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void New(Vector3 pos, string texto)
    {
        GameObject newPopUp = Instantiate(newPrefabInspector, pos, directionCam);
        newPopUp.GetComponent<TextMeshPro>().text = texto;
        newPopUp.GetComponent<TextMeshPro>().fontSize = sizeFont;
        Destroy(newPopUp, 1);
        newPopUp.GetComponent<PopUpText>().delayAnim = 1f;
    }
}
