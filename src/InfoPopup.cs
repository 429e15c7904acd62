using UnityEngine;

/// <summary>
/// Popup type with no members of its own; it inherits closing from PopupBase.
/// </summary>
public class InfoPopup : PopupBase
{
}
