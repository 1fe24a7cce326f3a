// Stand-in for 2D Toolkit (tk2d): tk2dUIManager, the object the UI hangs under (the host delivers input to the items itself).
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
}
