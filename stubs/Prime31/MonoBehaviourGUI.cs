// Stand-in for Prime31's MonoBehaviourGUI (a plug-in's GUI base class): a plain MonoBehaviour.
using UnityEngine;

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour
    {
    }
}
