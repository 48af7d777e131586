using UnityEngine;
using Battlehub.MeshDeformer2;

public class Test : MonoBehaviour
{
    public Spline Spline;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
