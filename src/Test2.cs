using Battlehub.MeshDeformer2;
using UnityEngine;
using UnityEngine.EventSystems;

public class Test2 : MonoBehaviour
{
    [SerializeField]
    SplineReparam m_reparam;

    [SerializeField]
    SplineFollow m_splineFollow;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
