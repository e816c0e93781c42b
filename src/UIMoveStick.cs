/*
 * Turns pointer events on the guide image into stick input for the player. Start binds three
 * delegates to the PlayerManager on the object named Player. A press signals stick-down, each drag
 * sends the pointer position local to the guide rect, and a release signals stick-up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class UIMoveStick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private delegate bool dlg_SetStickDown();
    private dlg_SetStickDown set_StickDown;

    private delegate void dlg_SetStickUp();
    private dlg_SetStickUp set_StickUp;

    private delegate void dlg_GetStickMove(Vector2 pos);
    private dlg_GetStickMove get_StickMove;


    Image img_Guide;

    bool isDragging;
    Vector2 m_vMovedPos;


    void Start () 
    {
        img_Guide = GetComponent<Image>();
        isDragging = false;
        m_vMovedPos = new Vector2(0.0f, 0.0f);

        PlayerManager pm = GameObject.Find("Player").GetComponent<PlayerManager>();
        set_StickDown = pm.Set_StickDown;
        set_StickUp = pm.Set_StickUp;
        get_StickMove = pm.Get_StickMove;
    }


    public virtual void OnPointerDown(PointerEventData eventData)
    {       
        // Stick-down is sent only when no drag is already running; OnDrag then passes the press
        // point as the first position.
        if(!isDragging)
        {
            set_StickDown();
        }

        OnDrag(eventData);
    }


    public virtual void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;
        set_StickUp();
    }


    public virtual void OnDrag(PointerEventData eventData)
    {		
		// The screen point is converted into the guide rect's local space using the press camera.
		// If the conversion fails, no move is sent and isDragging is left unchanged.
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(img_Guide.rectTransform, eventData.position, eventData.pressEventCamera, out m_vMovedPos))
        {
            isDragging = true;
            get_StickMove(m_vMovedPos);
        }
    }
}
