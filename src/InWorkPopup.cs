/*
 * Popup type with no members of its own; it inherits closing from PopupBase.
 */
using UnityEngine;

public class InWorkPopup : PopupBase
{
}
