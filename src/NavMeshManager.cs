/*
 * Rebakes the navigation mesh of the serialized NavMeshSurface whenever SetupNavMesh is called.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshManager : GRSingletonMonoBehaviour<NavMeshManager>
{
    [SerializeField] private NavMeshSurface _navMeshSurface;

    public void SetupNavMesh()
    {
        //ナビメッシュのスキャンとベイク
        _navMeshSurface.BuildNavMesh();
    }
}
