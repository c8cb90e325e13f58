/*
 * Lets a UI element be dragged with the pointer and dropped onto a 2D trigger whose tag matches
 * categroy. The element grows by enlargingVal while held. Trigger callbacks record whether it is
 * over a matching target. On release it either runs the GamePlay step chosen by categroy or snaps
 * back to its starting local position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class DragAndDrop : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerEnterHandler
{
    bool inside;

    public float enlargingVal;
    public string categroy;
    public Vector3 initialPos;

    void Start()
    {
        // Captured once in Start, so every drop snaps back to the position the element began at.
        initialPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }
    public void OnBeginDrag(PointerEventData evendata)
    {

        // Adds enlargingVal to each axis, and OnEndDrag subtracts it again. For example, a scale
        // of 1 with enlargingVal 0.2 is 1.2 while held and 1 after release.
        GetComponent<RectTransform>().localScale = new Vector3(GetComponent<RectTransform>().localScale.x + enlargingVal, GetComponent<RectTransform>().localScale.y + enlargingVal, GetComponent<RectTransform>().localScale.z + enlargingVal);
    }
    public void OnDrag(PointerEventData evendata)
    {
        Debug.Log("OnDrag");
        Vector3 mousePosition;
        mousePosition = Input.mousePosition;
        mousePosition.z = 100.0f; //The distance between the camera and object
        // Follows Input.mousePosition rather than the event's own position.
        transform.position = Camera.main.ScreenToWorldPoint(mousePosition);

    }
    public void OnEndDrag(PointerEventData evendata)
    {
        GetComponent<RectTransform>().localScale = new Vector3(GetComponent<RectTransform>().localScale.x - enlargingVal, GetComponent<RectTransform>().localScale.y - enlargingVal, GetComponent<RectTransform>().localScale.z - enlargingVal);
        if (inside)
        {
            GetCategory();

        }
        else
        {
            transform.localPosition = initialPos;

            Debug.Log("Not Inside");
        }

    }
    public void OnPointerEnter(PointerEventData evendata)
    {


    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only an exact tag match with categroy changes inside; other colliders leave it as it
        // was.
        if (other.gameObject.tag.Equals(categroy))
        {
            print("Name Tag: " + other.gameObject.tag);
            inside = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals(categroy))
        {
            inside = false;
        }
    }
    void GetCategory()
    {
        // Each listed category snaps the element home before calling its GamePlay step;
        // FindObjectOfType uses the first active GamePlay it finds.
        switch (categroy)
        {
            case "Pan":
                transform.localPosition = initialPos;
                FindObjectOfType<GamePlay>().CookPatti();
                break;
            case "Plate":
                transform.localPosition = initialPos;
                FindObjectOfType<GamePlay>().PlacePatti();
                break;
            case "Machine":
                transform.localPosition = initialPos;
                FindObjectOfType<GamePlay>().Fry();
                break;
            case "FrysPlate":
                transform.localPosition = initialPos;
                FindObjectOfType<GamePlay>().FrysPlate();
                break;
        }
    }
}
