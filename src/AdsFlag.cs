/*
 * Loads the material named Cloth_ plus the given id from PrefabManager and sets it on every
 * renderer in the serialized list when Init is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsFlag : MonoBehaviour
{
    [SerializeField]
    List<Renderer> _renderers;

    public void Init(int id)
    {
        SetMaterial(id);
    }

    void SetMaterial(int id)
    {
        Material mat = PrefabManager.Instance.GetMaterial($"Cloth_{id}");
        _renderers.ForEach(ren => ren.material = mat);
    }
}
