using UnityEngine;

/// <summary>
/// Empty component. It adds no behaviour to the object it sits on.
/// </summary>
public class NotificationForIOS : MonoBehaviour 
{

}
