// Stand-in for the DOTween path component (DG.Tweening.DOTweenPath): the waypoints set in the inspector.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A path drawn in the editor; wps are its waypoints.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
