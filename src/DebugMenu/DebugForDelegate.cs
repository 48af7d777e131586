using System;

namespace DebugMenu
{
    /// <summary>A method call that a debug page posts: the method by name on an instance, with its arguments.</summary>
    public class DebugForDelegate
    {
        public object InstanceObject;
        public string MethodName;
        public object[] Args;
        public Type InstanceType;
    }
}
