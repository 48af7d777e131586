/*
 * Shared handler arguments: a handler that sets Cancel changes the object its caller holds.
 */
using UnityEngine;

namespace Battlehub.Integration
{
    public class IntegrationArgs
    {
        public GameObject GameObject;
        public Mesh Mesh;
        public bool Cancel;
    }

    public delegate void IntegrationHandler(IntegrationArgs args);
}
