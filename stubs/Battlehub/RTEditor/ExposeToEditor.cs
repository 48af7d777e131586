// Stand-in for Battlehub RTEditor's ExposeToEditor component (named by the editor's event delegates only).
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class ExposeToEditor : MonoBehaviour
    {
    }
}
