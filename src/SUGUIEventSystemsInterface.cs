/*
 * Redeclares the five Unity pointer handler methods with new, so an implementer handles enter,
 * down, click, up and exit through a single interface.
 */
using UnityEngine.EventSystems;

public interface SUGUIEventSystemsInterface : IPointerEnterHandler, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler, IEventSystemHandler
{
    new void OnPointerEnter(PointerEventData eventData);
    new void OnPointerDown(PointerEventData eventData);
    new void OnPointerClick(PointerEventData eventData);
    new void OnPointerUp(PointerEventData eventData);
    new void OnPointerExit(PointerEventData eventData);
}
