/*
 * Moves the object away from its start position by the pointer's offset from screen centre, scaled
 * by 2*_sensitivity.
 */
using UnityEngine;

public class MouseMove : MonoBehaviour 
{
    [SerializeField]
    private float _sensitivity = 0.5f;

    private Vector3 _originalPos;

    private void Start() 
    {
        _originalPos = transform.position;
    }

    private void Update() 
    {
        Vector3 mousePoint = Input.mousePosition;
        mousePoint.x /= Screen.width;
        mousePoint.y /= Screen.height;

        mousePoint.x = mousePoint.x - 0.5f;
        mousePoint.y = mousePoint.y - 0.5f;

        // With _sensitivity 0.5, the pointer at the right edge shifts x by +0.5.
        mousePoint *= 2 * _sensitivity;
        transform.position = _originalPos + mousePoint;
    }
}
