using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Attach this script where you need to rotate camera or rotate gameobject
/// </summary>

public class SwipeAndRotate : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// This is 1 or -1, and it keeps the idle spin going in the direction of the last swipe.
    /// </summary>
    private float dragDirection = 1f; // Sets Swipe Direction is Default true so that Ui will rotate to right direction
    public bool m_rotateHorizontally = false;
    public bool m_rotateVertically = false;
    public float normalRotationSpeed = 0.5f;// Rotation speed, how fast you want to rotate drag this much in Editor
    public float dragRotationSpeed = 1f;
    private bool dragging = false; // Checks if we are Dragging
    public GameObject m_3DGOToRotate;//Game object on which rotation is to be applied manually set it in editor with custom camera also
    private Vector3 speed = new Vector3();
    /// <summary>
    /// The idle spin is applied per frame without deltaTime. At the default 0.5 it turns 30 degrees
    /// per second at 60 fps.
    /// </summary>
    void Update()
    {
        if (!dragging)
        {
            if(m_3DGOToRotate!=null)
            {
                if (m_rotateHorizontally)
                {
                    m_3DGOToRotate.transform.Rotate(new Vector3(0, 1, 0) * dragDirection * normalRotationSpeed, Space.Self);
                }
                if(m_rotateVertically)
                {
                    m_3DGOToRotate.transform.Rotate(new Vector3(1, 0, 0) * dragDirection * normalRotationSpeed, Space.Self);
                }
            }
        }
    }

    //When Dragging
    public void OnDrag(PointerEventData eventData)
    {
        //This determines the speed you are going to drag for now and where to drag
        speed = new Vector3(-eventData.delta.x, eventData.delta.y, 0);

        if(m_rotateHorizontally)
        {
            // Rotate takes degrees, so at dragRotationSpeed 1 each pixel of drag turns one degree.
            m_3DGOToRotate.transform.Rotate(new Vector3(0, 1, 0) * speed.x * dragRotationSpeed, Space.Self);
        }
        if (m_rotateVertically)
        {
            m_3DGOToRotate.transform.Rotate(new Vector3(1, 0, 0) * speed.y * dragRotationSpeed, Space.Self);
        }
        
    }

    //Just Releases the drag
    public void OnEndDrag(PointerEventData eventData)
    {
        // A zero final horizontal delta counts as positive, so the direction becomes 1.
        if (speed.x >= 0)
        {
            dragDirection = 1;
        }
        else
        {
            dragDirection = -1;
        }
        dragging = false;
        
    }

    //Starts the dragging
    public void OnBeginDrag(PointerEventData eventData)
    {
        dragging = true;
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pressing alone stops the idle spin, even before any drag begins.
        dragging = true;
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing without a drag resumes the idle spin and leaves dragDirection unchanged.
        dragging = false;
        
    }
}
