/*
 * State hooks for start and end, and updates taking a Vector2 direction.
 */
using UnityEngine;

public interface IState
{
    void OnStart();
    void OnUpdate(Vector2 dir);
    void OnEnd();
}
